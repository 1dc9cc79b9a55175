/*
 * Animates a UI object's scale and rotation. While enabled and life is not 0 it plays the enter
 * effects, when life reaches 0 it plays the exit effects, and while disabled it holds the scale at
 * zero. Start captures the original scale, enables the object if a saved value matches, and counts
 * life down once a second. Show, Hide, and a life of 0 set from outside drive the changes. Each
 * effect has an Act field: 1 means its first phase runs, 2 means its second phase or done, and 0
 * means off.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class class_tween : MonoBehaviour
{
    public bool enable;
    public bool repeat;
    public string[] enableOnTag;
    public float[] enableOnTagId;
    public float speed;
    public float life;
    public bool enterZoomIn;
    public bool enterRotate;
    public bool enterShow;
    public bool exitZoomOut;
    public bool exitZoomIn;
    public bool exitHide;
    private float startTime;
    private float endTime;
    private float enterZoomInAct;
    private float enterRotateAct;
    private float enterShowAct;
    private float exitHideAct;
    private float exitZoomOutAct;
    private float exitZoomInAct;
    private Vector3 oriScale;

    public class_tween()
    {
        this.speed = 2f;
        this.enterZoomIn = true;
        this.exitZoomOut = true;
    }

    public virtual IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        // Until this is read, oriScale is zero, which stops Update from zeroing the scale before
        // the original has been captured.
        this.oriScale = base.transform.localScale;
        for (int i = 0; i < this.enableOnTag.Length; i++)
        {
            if (PlayerPrefs.GetFloat(this.enableOnTag[i]) == this.enableOnTagId[i])
            {
                this.enable = true;
            }
        }
        this.Reset();
        // A life of 0 at start means no countdown. The value -1 never counts down, since only
        // positive values do, and it keeps Update in OnEnter.
        if (this.life == 0f)
        {
            this.life = -1f;
        }
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if ((this.life > 0f) && this.enable)
            {
                this.life--;
            }
        }
    }

    public virtual void Update()
    {
        if (!this.enable)
        {
            if (this.oriScale != Vector3.zero)
            {
                base.transform.localScale = Vector3.zero;
            }
        }
        else if (this.life != 0f)
        {
            this.OnEnter();
        }
        else
        {
            this.OnExit();
        }
    }

    public virtual void Reset()
    {
        if (this.enterZoomIn)
        {
            this.enterZoomInAct = 1f;
        }
        if (this.exitZoomOut)
        {
            this.exitZoomOutAct = 1f;
        }
        if (this.enterRotate)
        {
            this.enterRotateAct = 1f;
        }
        if (this.exitZoomIn)
        {
            this.exitZoomInAct = 1f;
        }
        if (this.enterShow)
        {
            this.enterShowAct = 1f;
        }
        if (this.exitHide)
        {
            this.exitHideAct = 1f;
        }
    }

    public virtual void Show()
    {
        // Show also sets life to -1 and re-arms the Act flags, so the enter effects run again with
        // no countdown.
        this.enable = true;
        this.life = -1f;
        this.Reset();
    }

    public virtual void Hide()
    {
        this.enable = false;
    }

    public virtual void OnEnter()
    {
        // startTime is set only on the first enter; Reset leaves it unchanged.
        if (this.startTime == 0f)
        {
            this.startTime = Time.time;
        }
        if (this.enterShowAct == 1f)
        {
            base.transform.localScale = new Vector3(1f, 1f, 1f);
            this.enterShowAct = 2f;
        }
        if (this.enterRotateAct == 1f)
        {
            // The lerp factor is elapsed time times speed, clamped by Vector3.Lerp to 1, so with
            // speed 2 a full turn takes 0.5 seconds. The rotation stops at 330 degrees or more and
            // snaps to 0.
            base.transform.eulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0f, 0f, 360f), (Time.time - this.startTime) * this.speed);
            if (base.transform.eulerAngles.z >= 330f)
            {
                this.enterRotateAct = 2f;
                Vector3 eulerAngles = base.transform.eulerAngles;
                eulerAngles.z = 0f;
                base.transform.eulerAngles = eulerAngles;
            }
        }
        if (this.enterZoomInAct == 1f)
        {
            base.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.Scale(this.oriScale, new Vector3(1.2f, 1.2f, 1.2f)), (Time.time - this.startTime) * this.speed);
            // With speed 2 the scale reaches 1.15 times the original after about 0.48 seconds. The
            // second phase then settles back to the original five times faster, in 0.1 seconds.
            if (base.transform.localScale.x >= (this.oriScale.x * 1.15f))
            {
                this.enterZoomInAct = 2f;
                this.startTime = Time.time;
            }
        }
        if (this.enterZoomInAct == 2f)
        {
            base.transform.localScale = Vector3.Lerp(Vector3.Scale(this.oriScale, new Vector3(1.2f, 1.2f, 1.2f)), this.oriScale, ((Time.time - this.startTime) * this.speed) * 5f);
        }
    }

    public virtual void OnExit()
    {
        if (this.endTime == 0f)
        {
            this.endTime = Time.time;
        }
        if (this.exitZoomOutAct == 1f)
        {
            base.transform.localScale = Vector3.Lerp(this.oriScale, Vector3.Scale(this.oriScale, new Vector3(1.2f, 1.2f, 1.2f)), ((Time.time - this.endTime) * this.speed) * 5f);
            if (base.transform.localScale.x >= (this.oriScale.x * 1.15f))
            {
                this.exitZoomOutAct = 2f;
                this.endTime = Time.time;
            }
        }
        if (this.exitZoomOutAct == 2f)
        {
            base.transform.localScale = Vector3.Lerp(Vector3.Scale(this.oriScale, new Vector3(1.2f, 1.2f, 1.2f)), Vector3.zero, (Time.time - this.endTime) * this.speed);
            // With repeat set, once the x scale drops to 1 or below, Reset puts exitZoomOutAct
            // back to 1, so the exit grows back and shrinks again.
            if ((base.transform.localScale.x <= 1f) && this.repeat)
            {
                this.Reset();
            }
        }
        if (this.exitZoomInAct == 1f)
        {
            base.transform.localScale = Vector3.Lerp(this.oriScale, Vector3.Scale(this.oriScale, new Vector3(1.2f, 1.2f, 1.2f)), (Time.time - this.endTime) * this.speed);
            if (base.transform.localScale.x >= (this.oriScale.x * 1.15f))
            {
                this.exitZoomInAct = 2f;
                this.endTime = Time.time;
            }
        }
        if (this.exitZoomInAct == 2f)
        {
            base.transform.localScale = Vector3.Lerp(Vector3.Scale(this.oriScale, new Vector3(1.2f, 1.2f, 1.2f)), this.oriScale, ((Time.time - this.endTime) * this.speed) * 5f);
            // Returning to within 0.05 of the original x scale sets life to -1, so Update switches
            // back to OnEnter.
            if (base.transform.localScale.x <= (this.oriScale.x + 0.05f))
            {
                this.life = -1f;
                this.exitZoomInAct = 1f;
            }
        }
        if (this.exitHideAct == 1f)
        {
            // Reset runs every frame here and keeps exitHideAct at 1, so the scale stays zero for
            // as long as life is 0.
            base.transform.localScale = Vector3.zero;
            this.Reset();
        }
    }
}
