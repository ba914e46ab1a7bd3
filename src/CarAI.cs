/*
 * Drives a car from WaypointNew node to node, starting at startNode. On reaching a node it picks one
 * of that node's linked possibleNodes at random, going straight back only when there is no other.
 * StopAndGo halts it for some seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarAI : MonoBehaviour
{
    public float speed = 10f;
    public GameObject startNode;

    GameObject target;
    GameObject previous;
    float stopTime;

    void Start()
    {
        target = startNode;
    }

    void Update()
    {
        if (stopTime > 0)
        {
            stopTime -= Time.deltaTime;
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        if (transform.position == target.transform.position)
            NextNode();
        transform.LookAt(target.transform);
    }

    void NextNode()
    {
        List<GameObject> nodes = new List<GameObject>();
        foreach (GameObject node in target.GetComponent<WaypointNew>().possibleNodes)
        {
            if (node != null && node != previous)
                nodes.Add(node);
        }
        if (nodes.Count == 0 && previous != null)
            nodes.Add(previous);

        previous = target;
        if (nodes.Count > 0)
            target = nodes[Random.Range(0, nodes.Count)];
    }

    public void StopAndGo(float seconds)
    {
        stopTime = seconds;
    }
}
