using UnityEngine;

using System;

public class FallingCubeFalse : IceCubeScript
{

    private bool forceApplied;
    /// <summary>
    /// Time of the first impulse; later hits count only once more than a second has passed.
    /// </summary>
    private float timeStapForceApplied;

    public AudioSource SoundIceCubeBreak;
    /// <summary>
    /// Each impulse axis is drawn from -3 to 3.
    /// </summary>
    private float forceValueInterval = 3;
   
    protected override void Start()
    {
       base.Start();
    }


    protected override void Update()
    {
        base.Update();
    }


    public void OnCollisionEnter(Collision collisionInfo)
    {
        //deactivate the rock after some seconds
        if (this.gameObject.transform.position.y < Singleton<GReelsController>.Instance.mEdgeFromWhichFalseCubesStartSmashing.transform.position.y)
        {
            //activate sthe force so we can have the efct of avalanche
            if (!forceApplied)
            {
                forceApplied = true;
                timeStapForceApplied = Time.time;
                // Impulse at a random point up to 1 unit from the cube, giving each cube a different
                // push.
                this.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(UnityEngine.Random.Range(-forceValueInterval,forceValueInterval), UnityEngine.Random.Range(-forceValueInterval, forceValueInterval), UnityEngine.Random.Range(-forceValueInterval, forceValueInterval)), this.transform.position + new Vector3(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)), ForceMode.Impulse);
            }
            else
            {
                if (Time.time - timeStapForceApplied > 1 && !IsInvoking("DeactivateFruit"))
                {
                    //check if the cube that hit the false cube is aboce this cube
                    if (collisionInfo.contacts[0].point.y > this.gameObject.transform.position.y)
                    {
                        GameObject coin2 = Singleton<ObjectPool>.Instance.GetObjectForType(PoolableObjectsType.SmallExplosionIceFruits, true);
                        if (null != coin2)
                        {
                            coin2.transform.position = this.transform.position;
                            coin2.transform.rotation = this.transform.rotation;
                        }

                        PlaySoundIceCubeBreak();
                        // The short delay lets the explosion and sound start before the cube is
                        // removed.
                        Invoke("DeactivateFruit", 0.1f);
                    }
                }
            }
        }
    }

    void PlaySoundIceCubeBreak()
    {
        if (!SoundManager.MUTE)
        {
            SoundIceCubeBreak.Play();
        }
    }
}
