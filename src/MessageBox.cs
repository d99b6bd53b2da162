/*
 * Shows a message with up to two buttons, fades it in, and reports the pressed button through a
 * callback. Open fills in the texts, keeps the callback and starts the fade-in. A click plays a
 * sound and calls End, which fades the box out, destroys it and passes 1 for OK or 0 for Cancel.
 */
using UnityEngine;
using UnityEngine.UI;
using DigitalRuby.Tween;

public class MessageBox : MonoBehaviour
{
    public delegate void DONE_MessageBox(int Answer);

    public Text Title;
    public Text Message;
    public GameObject OKButton;
    public GameObject CancelButton;
    public AudioClip ButtonSound;

    AudioSource SoundPlayer;

    DONE_MessageBox Finished;

    // Use this for initialization
    void Start()
    {
        SoundPlayer = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// An empty OKText or CancelText hides that button, so leaving CancelText at its default shows
    /// only OK.
    /// </summary>
    public void Open(string title, string message, DONE_MessageBox finished, string OKText, string CancelText = "")
    {
        Message.text = message;
        Title.text = title;
        Finished = finished;
        if (OKText != string.Empty)
        {
            OKButton.GetComponentInChildren<Text>().text = OKText;
        }
        else
        {
            OKButton.SetActive(false);
        }

        if (CancelText != string.Empty)
        {
            CancelButton.GetComponentInChildren<Text>().text = CancelText;
        }
        else
        {
            CancelButton.SetActive(false);
        }

        // The tween key carries the instance ID, so each box animates only its own CanvasGroup.
        TweenFactory.Tween("BWinFadeIn" + gameObject.GetInstanceID(), 0, 1, 0.5f, TweenScaleFunctions.Linear, (t2) => 
        {
            GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
        }, (t2) => 
        {

        });

    }

    public void CLICK_OK()
    {
        SoundPlayer.PlayOneShot(ButtonSound);

        End(1);
    }

    public void CLICK_Cancel()
    {
        SoundPlayer.PlayOneShot(ButtonSound);

        End(0);
    }

    public void End(int RetVal)
    {
        // One answer per box: the buttons stay off while it fades out.
        OKButton.GetComponent<Button>().interactable = false;
        CancelButton.GetComponent<Button>().interactable = false;

        // This fade-out uses the same tween key as the fade-in, which is this box's own.
        TweenFactory.Tween("BWinFadeIn" + gameObject.GetInstanceID(), 1, 0, 0.5f, TweenScaleFunctions.Linear, (t2) =>
        {
            GetComponent<CanvasGroup>().alpha = t2.CurrentValue;
        }, (t2) =>
        {
            Destroy(this.gameObject);
        });

        // The callback runs at once, before the fade-out ends and the object is destroyed; Open
        // must have run first so that it is set.
        Finished(RetVal);
    }

}
