/*
 * Runs balloons. The object with ori set stays kinematic and, every two seconds with about a 70%
 * chance, spawns a free, pushed clone that gets the next texture and a slice of the shared sound
 * clip. A clone touched while a finger is down hides, shows its effect child and plays its slice.
 * Update stops the audio past time_end, and Play then destroys the clone.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class baloon : MonoBehaviour
{
    public Texture[] baloonTexture;
    public float[] baloonSound;
    public int baloonId;
    public float time_start;
    public float time_end;
    public bool ori;

    public virtual IEnumerator Play()
    {
        base.transform.FindChild("effect").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        base.audio.Play();
        base.audio.time = this.time_start;
        yield return new WaitForEndOfFrame();
        // The loop ends once Update stops the audio at time_end or the clip runs out on its own.
        while (base.audio.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public virtual IEnumerator Start()
    {
        GameObject clone = null;
        if (this.ori)
        {
            base.rigidbody.isKinematic = true;
            while (true)
            {
                if (UnityEngine.Random.value > 0.3f)
                {
                    clone = (GameObject) UnityEngine.Object.Instantiate(base.gameObject, base.transform.position, Quaternion.identity);
                    clone.rigidbody.isKinematic = false;
                    clone.transform.position = base.transform.position;
                    Vector3 eulerAngles = clone.transform.eulerAngles;
                    eulerAngles.y = 180f;
                    clone.transform.eulerAngles = eulerAngles;
                    clone.rigidbody.AddForce(new Vector3(-20f, 0f, 0f));
                    clone.renderer.material.mainTexture = this.baloonTexture[this.baloonId];
                    ((baloon) clone.GetComponent(typeof(baloon))).time_start = this.baloonSound[this.baloonId];
                    ((baloon) clone.GetComponent(typeof(baloon))).time_end = this.baloonSound[this.baloonId + 1];
                    ((baloon) clone.GetComponent(typeof(baloon))).ori = false;
                    this.baloonId++;
                    if (this.baloonId == 26)
                    {
                        this.baloonId = 0;
                    }
                }
                yield return new WaitForSeconds(2f);
            }
        }
    }

    public virtual void Update()
    {
        if (base.audio.isPlaying && (base.audio.time > this.time_end))
        {
            base.audio.Stop();
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (((other.name != "Baloon(Clone)") && (other.name != "Baloon")) && (Input.touchCount >= 1))
        {
            base.renderer.enabled = false;
            // Disabling the collider keeps a second trigger from starting Play again.
            base.collider.enabled = false;
            base.StartCoroutine(this.Play());
        }
    }
}
