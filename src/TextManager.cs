/*
 * Shows a message in a UI Text for a fixed time and then hides it, using either the serialized
 * text field or a caller-supplied one. Start subscribes HungryMessage to the satiety-change event,
 * so low satiety puts up a reminder. Each call starts its own coroutine, so when two messages
 * overlap, the earlier coroutine hides the shared text when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {

    [SerializeField]
    private Text textMessage;




    // Use this for initialization
    void Start () {

        Control.control.SatietyHasChanged += HungryMessage;
        textMessage.gameObject.SetActive(false);
        
    }

    public void ShowText(string text)
    {
        textMessage.text = text;
        StartCoroutine(ShowTextFading(textMessage, Color.white, 9f));
    }

    public void ShowText(string text, Text textContainer)
    {
        textContainer.text = text;
        StartCoroutine(ShowTextFading(textContainer, Color.white, 9f));
    }

    IEnumerator ShowTextFading(Text text, Color textColor, float fadeDuration)
    {

        text.gameObject.SetActive(true);

        text.color = textColor;
        float currentFadeDuration = fadeDuration;
            
        
        while (fadeDuration > 0)
        {
            yield return null;

            // Re-activating the text every frame keeps it visible even if something else hid it
            // while the message is showing.
            text.gameObject.SetActive(true);

            fadeDuration -= Time.deltaTime;

            // Alpha is the share of the time still left: 1 at the start, 0.5 halfway, 0 at the end.
            textColor.a = fadeDuration / currentFadeDuration;

            text.color = textColor;
        }
        text.gameObject.SetActive(false);
    }

    void HungryMessage()
    {
        // Only satiety values below 21 that are multiples of 5 (20, 15, 10, 5, 0) show the
        // five-second message.
        if ((Control.Satiety < 21)&&(Control.Satiety % 5 == 0))
        {
            textMessage.text = "You need to eat";

            StartCoroutine(ShowTextFading(textMessage, Color.white, 5f));
        }
       
    }
}
