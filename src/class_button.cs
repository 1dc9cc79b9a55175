/*
 * Turns a scene quad into an invisible GUI button that acts on a touch press. It shows or hides
 * linked tweens, plays its sound, writes configured PlayerPrefs values when the stored points
 * cover the cost, opens links and starts its own exit tween. Start finds the camera, starts the
 * Listener coroutine and swaps the texture once a second from saved values. Update re-pins the
 * quad to the screen edges once a second. OnGUI sets clicked, and Listener polls it every 0.1
 * seconds to load a scene and charge the cost.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class class_button : MonoBehaviour
{
    public string[] textureTag;
    public Texture[] textureImage;
    public float[] textureId;
    public string onClickTag;
    public float onClickTagId;
    public string onClickTag1;
    public float onClickTagId1;
    public string onClickTag2;
    public float onClickTagId2;
    public string onClickTag3;
    public float onClickTagId3;
    public string onClickTag4;
    public float onClickTagId4;
    public string onClickTagStr;
    public string onClickTagStrId;
    public string onClickLoad;
    public string onClickLoadTag;
    public string onClickFB;
    public string onClickURL;
    public string onClickPassingTag;
    public float onClickPassingValue;
    public TextMesh onClickPassingText;
    public string onClickMessage;
    public GameObject onClickMessageOjbect;
    public class_tween[] objectTweenEnable;
    public class_tween[] objectTweenDisable;
    public GUIStyle myStyle;
    public Vector2 offset;
    public bool positionLeft;
    public bool positionRight;
    public bool positionBottom;
    public bool positionTop;
    public bool onetime;
    public bool debugDeleteSave;
    public bool talk;
    /// <summary>
    /// Set by OnGUI on a press and read by Listener on each 0.1-second poll.
    /// </summary>
    private bool clicked;
    private Vector3 p1;
    private Vector3 p2;
    private Vector3 screenPosP1;
    private Vector3 screenPosP2;
    private GameObject mainCamera;
    /// <summary>
    /// Real time at which Update next repositions. Starting at 0 makes the first Update reposition
    /// at once.
    /// </summary>
    public float myTime;

    public class_button()
    {
        this.talk = true;
    }

    /// <summary>
    /// Loads a scene after a click. With an AudioSource it waits until the click sound has
    /// finished; without one it loads on the next poll. The scene name is onClickLoad or the string
    /// stored under onClickLoadTag.
    /// </summary>
    public virtual IEnumerator Listener()
    {
        while (true)
        {
            if (this.clicked && (!string.IsNullOrEmpty(this.onClickLoad) || !string.IsNullOrEmpty(this.onClickLoadTag)))
            {
                if (base.gameObject.GetComponent(typeof(AudioSource)))
                {
                    // The cost check passes when no onClickPassingTag is set, or when its stored
                    // float (0 if unset) is at least onClickPassingValue. With a cost of 5 and 12
                    // stored, the level loads and 7 is written back.
                    if (!base.audio.isPlaying && ((this.onClickPassingValue <= PlayerPrefs.GetFloat(this.onClickPassingTag)) || string.IsNullOrEmpty(this.onClickPassingTag)))
                    {
                        if (!string.IsNullOrEmpty(this.onClickLoad))
                        {
                            Application.LoadLevel(this.onClickLoad);
                        }
                        if (!string.IsNullOrEmpty(this.onClickLoadTag))
                        {
                            Application.LoadLevel(PlayerPrefs.GetString(this.onClickLoadTag));
                        }
                        if (!string.IsNullOrEmpty(this.onClickPassingTag))
                        {
                            PlayerPrefs.SetFloat(this.onClickPassingTag, PlayerPrefs.GetFloat(this.onClickPassingTag) - this.onClickPassingValue);
                        }
                    }
                }
                else if ((this.onClickPassingValue <= PlayerPrefs.GetFloat(this.onClickPassingTag)) || string.IsNullOrEmpty(this.onClickPassingTag))
                {
                    if (!string.IsNullOrEmpty(this.onClickLoad))
                    {
                        Application.LoadLevel(this.onClickLoad);
                    }
                    if (!string.IsNullOrEmpty(this.onClickLoadTag))
                    {
                        Application.LoadLevel(PlayerPrefs.GetString(this.onClickLoadTag));
                    }
                    if (!string.IsNullOrEmpty(this.onClickPassingTag))
                    {
                        PlayerPrefs.SetFloat(this.onClickPassingTag, PlayerPrefs.GetFloat(this.onClickPassingTag) - this.onClickPassingValue);
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Pins the chosen edges to the screen edges at world z 0. Half the scale is added so the whole
    /// quad stays visible. For example, a left screen edge at x −5 and a scale of 2 give x = −4.
    /// The offset moves a pinned axis only, so it is not added again each second.
    /// </summary>
    public virtual void Reposition()
    {
        Vector3 position;
        if (this.positionLeft)
        {
            position = base.transform.localPosition;
            position.x = this.mainCamera.camera.ScreenToWorldPoint(Vector3.zero).x + (base.transform.localScale.x / 2f);
            base.transform.localPosition = position;
        }
        if (this.positionRight)
        {
            position = base.transform.localPosition;
            position.x = this.mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x - (base.transform.localScale.x / 2f);
            base.transform.localPosition = position;
        }
        if (this.positionBottom)
        {
            position = base.transform.localPosition;
            position.y = this.mainCamera.camera.ScreenToWorldPoint(Vector3.zero).y + (base.transform.localScale.y / 2f);
            base.transform.localPosition = position;
        }
        if (this.positionTop)
        {
            position = base.transform.localPosition;
            position.y = this.mainCamera.camera.ScreenToWorldPoint(new Vector3(0f, Screen.height, 0f)).y - (base.transform.localScale.y / 2f);
            base.transform.localPosition = position;
        }
        if ((this.offset.x != 0f) && (this.positionLeft || this.positionRight))
        {
            position = base.transform.localPosition;
            position.x += this.offset.x;
            base.transform.localPosition = position;
        }
        if ((this.offset.y != 0f) && (this.positionBottom || this.positionTop))
        {
            position = base.transform.position;
            position.y += this.offset.y;
            base.transform.position = position;
        }
    }

    public virtual IEnumerator Start()
    {
        this.mainCamera = GameObject.FindWithTag("MainCamera");
        yield return new WaitForEndOfFrame();
        base.StartCoroutine(this.Listener());
        while (true)
        {
            if (this.textureTag.Length != 0)
            {
                // Each tag whose stored float equals textureId at the same index sets the texture,
                // so a later matching index wins. textureImage and textureId need at least as many
                // entries as textureTag.
                for (int i = 0; i < this.textureTag.Length; i++)
                {
                    if (PlayerPrefs.GetFloat(this.textureTag[i]) == this.textureId[i])
                    {
                        base.renderer.material.mainTexture = this.textureImage[i];
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public virtual void Update()
    {
        // Uses real time, so repinning goes on even while Time.timeScale is zero.
        if (Time.realtimeSinceStartup > this.myTime)
        {
            this.Reposition();
            this.myTime = Time.realtimeSinceStartup + 1f;
        }
    }

    public virtual void OnGUI()
    {
        // p1 and p2 are the bottom-left and top-right world corners of the quad, taken from its
        // centre and lossyScale, at the quad's own depth.
        this.p1.x = base.transform.position.x - (base.transform.lossyScale.x / 2f);
        this.p1.y = base.transform.position.y - (base.transform.lossyScale.y / 2f);
        this.p1.z = base.transform.position.z;
        this.p2.x = base.transform.position.x + (base.transform.lossyScale.x / 2f);
        this.p2.y = base.transform.position.y + (base.transform.lossyScale.y / 2f);
        this.p2.z = base.transform.position.z;
        this.screenPosP1 = this.mainCamera.camera.WorldToScreenPoint(this.p1);
        this.screenPosP2 = this.mainCamera.camera.WorldToScreenPoint(this.p2);
        // GUI rects measure y from the top, so the top corner's screen y is flipped. With a screen
        // height of 480 and corners at (100, 50) and (200, 150), the rect is x 100, y 330, width
        // 100, height 100. A zero x scale, as class_tween sets while hidden, keeps the button from
        // firing, and a touch must also be down.
        if (((base.transform.lossyScale.x > 0f) && GUI.Button(new Rect(this.screenPosP1.x, Screen.height - this.screenPosP2.y, this.screenPosP2.x - this.screenPosP1.x, this.screenPosP2.y - this.screenPosP1.y), string.Empty, this.myStyle)) && (Input.touchCount >= 1))
        {
            if (this.talk)
            {
                anim.talk = true;
            }
            // Linked tweens are shown and hidden before the cost check, so they react even when
            // the points fall short.
            for (int i = 0; i < this.objectTweenEnable.Length; i++)
            {
                this.objectTweenEnable[i].Show();
            }
            for (int i = 0; i < this.objectTweenDisable.Length; i++)
            {
                this.objectTweenDisable[i].Hide();
            }
            if (base.gameObject.GetComponent(typeof(AudioSource)))
            {
                base.audio.Play();
            }
            // Listener picks this up on its next poll to load a scene and charge the cost.
            this.clicked = true;
            // Same cost test as in Listener, which has not charged yet, so the stored points still
            // count in full here.
            if ((this.onClickPassingValue <= PlayerPrefs.GetFloat(this.onClickPassingTag)) || string.IsNullOrEmpty(this.onClickPassingTag))
            {
                if (this.debugDeleteSave)
                {
                    // Clears every saved value, including the pet choice, and then goes to the
                    // menu scene.
                    PlayerPrefs.DeleteAll();
                    Application.LoadLevel("menu");
                }
                if (!string.IsNullOrEmpty(this.onClickTag))
                {
                    // Each non-empty key from onClickTag to onClickTag4 stores its matching float,
                    // and onClickTagStr stores a string.
                    PlayerPrefs.SetFloat(this.onClickTag, this.onClickTagId);
                }
                if (!string.IsNullOrEmpty(this.onClickTag1))
                {
                    PlayerPrefs.SetFloat(this.onClickTag1, this.onClickTagId1);
                }
                if (!string.IsNullOrEmpty(this.onClickTag2))
                {
                    PlayerPrefs.SetFloat(this.onClickTag2, this.onClickTagId2);
                }
                if (!string.IsNullOrEmpty(this.onClickTag3))
                {
                    PlayerPrefs.SetFloat(this.onClickTag3, this.onClickTagId3);
                }
                if (!string.IsNullOrEmpty(this.onClickTag4))
                {
                    PlayerPrefs.SetFloat(this.onClickTag4, this.onClickTagId4);
                }
                if (!string.IsNullOrEmpty(this.onClickTagStr))
                {
                    PlayerPrefs.SetString(this.onClickTagStr, this.onClickTagStrId);
                }
                if (!string.IsNullOrEmpty(this.onClickMessage))
                {
                    // onClickMessageOjbect must be set whenever onClickMessage is, because it is
                    // used here without a check.
                    this.onClickMessageOjbect.SendMessage(this.onClickMessage);
                }
            }
            else
            {
                this.onClickPassingText.text = "not enough points";
            }
            if (!string.IsNullOrEmpty(this.onClickURL))
            {
                Application.OpenURL("http://" + this.onClickURL);
            }
            if (!string.IsNullOrEmpty(this.onClickFB))
            {
                Application.OpenURL("fb://" + this.onClickFB);
            }
            // Setting life to 0 makes this object's class_tween play its exit animation from the
            // next Update.
            if (base.gameObject.GetComponent(typeof(class_tween)))
            {
                ((class_tween) base.gameObject.GetComponent(typeof(class_tween))).life = 0;
            }
        }
    }
}
