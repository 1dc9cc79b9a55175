using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Animator of a pet that stands facing the player. A button click sets talk, and the pet talks
/// until its sound ends, then idles again.
/// </summary>
[Serializable]
public class anim : MonoBehaviour
{
    private string nama;
    [NonSerialized]
    public static bool talk;

    public virtual void Start()
    {
        this.nama = base.gameObject.name;
        this.nama = this.nama.Replace("(Clone)", string.Empty);
        base.animation.Play("Idle " + this.nama);
    }

    public virtual void Update()
    {
        if (anim.talk)
        {
            anim.talk = false;
            base.animation.Play("Talk " + this.nama);
            base.audio.Play();
            base.StartCoroutine(this.toIdle());
        }
    }

    public virtual IEnumerator toIdle()
    {
        while (base.audio.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        base.animation.Play("Idle " + this.nama);
    }
}
