/*
 * A pooled floating message: Show puts it at a position with a text and colour, then it rises and
 * after lifetime seconds sets itself inactive, back into the pool.
 */
using UnityEngine;

public class InGamePopup : MonoBehaviour
{
    public TextMesh textMesh;
    public float lifetime = 1f;
    public float riseSpeed = 1f;

    float timeLeft;

    /// <summary>
    /// fontSize 0 keeps the font's own size.
    /// </summary>
    public void Show(Vector3 position, Color color, string message, int fontSize)
    {
        transform.position = position;
        textMesh.text = message;
        textMesh.color = color;
        textMesh.fontSize = fontSize;
        timeLeft = lifetime;
        gameObject.SetActive(true);
    }

    void Update()
    {
        transform.position += Vector3.up * riseSpeed * Time.deltaTime;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
            gameObject.SetActive(false);
    }
}
