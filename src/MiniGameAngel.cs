/*
 * Plays one angel attack during the flying phase: the angel animation, then an arrow tween, then
 * an explosion particle effect, stepped by a state counter (0 to 4) in Update. PlayAnim arms an
 * attack, the arrow tween calls PlayBoom when it finishes, and the object deactivates itself once
 * the explosion ends. From the explosion's start until the next flying Update,
 * MiniGameData.angelAttack is true so other code can react to the hit.
 */
using UnityEngine;

public class MiniGameAngel : MonoBehaviour 
{
    public AudioClip ReadyRC;
    public AudioClip FireRC;
    
    private Transform mTrans;
    private GameObject AngelGO;
    private UISpriteAnimation AngelAnim;
    private GameObject ArrowGO;
    private TweenTransform ArrowTween;
    private GameObject BoomGO;
    private ParticleSystem BoomEff;
    private bool AngelAttack = false;
    private bool AngelPlay = false;
    private int state = 0;

    public bool IsPlaying
    {
        get { return AngelPlay; }
    }

    private AudioSource mAS;

	void Start () 
    {
        mTrans = this.transform;
        // Every child starts hidden; Angel, Arrow and Boom are found by name.
        for (int i=0; i<mTrans.childCount; i++)
        {
            Transform t = mTrans.GetChild(i);
            t.gameObject.SetActive(false);
            if (t.name.CompareTo("Angel") == 0)
            {
                AngelGO = t.gameObject;
            }
            else if (t.name.CompareTo("Arrow") == 0)
            {
                ArrowGO = t.gameObject;
            }
            else if (t.name.CompareTo("Boom") == 0)
            {
                BoomGO = t.gameObject;
            }
        }

        if (AngelGO != null)
        {
            AngelAnim = AngelGO.GetComponent<UISpriteAnimation>();
            AngelAnim.enabled = false;
        }

        if (ArrowGO != null)
        {
            ArrowTween = ArrowGO.GetComponent<TweenTransform>();
            ArrowTween.enabled = false;
        }
        
        if (BoomGO != null)
        {
            BoomEff = BoomGO.particleSystem;
        }
        
        // Reuses an existing AudioSource, or adds one that doesn't play on wake.
        if (this.audio)
        {
            mAS = this.audio;
        }
        else
        {
            mAS = this.gameObject.AddComponent<AudioSource>();
            mAS.playOnAwake = false;
        }
	}

	void Update () 
    {
        if (MiniGameData.Instance.State == GameState.Flying)
        {
            if (AngelPlay)
            {
                if (state == 0)
                {
                    AngelGO.SetActive(true);
                    AngelAnim.Reset();
                    AngelAnim.enabled = true;
                    state = 1;
                    
                    if (DataManager.Instance.HasSound)
                    {
                        mAS.PlayOneShot(ReadyRC);
                    }
                }
                else if (state == 1)
                {
                    // When the angel animation ends, the arrow flies. PlayBoom is added as a
                    // one-shot finish handler, so it runs once per shot, and state 2 waits for
                    // that callback.
                    if (!AngelAnim.isPlaying)
                    {
                        AngelGO.SetActive(false);
                        AngelAnim.enabled = false;
                        //Arrow
                        ArrowGO.SetActive(true);
                        ArrowTween.Reset();
                        ArrowTween.Play();
                        EventDelegate.Add(ArrowTween.onFinished, PlayBoom, true);
                        state = 2;

                        if (DataManager.Instance.HasSound)
                        {
                            mAS.PlayOneShot(FireRC);
                        }
                    }
                }
                else if (state == 3)
                {
                    // The attack ends when the explosion particles stop. Clearing AngelPlay lets
                    // the selector roll again.
                    if (BoomEff.isStopped)
                    {
                        BoomGO.SetActive(false);
                        AngelPlay = false;
                        state = 4;
                        this.gameObject.SetActive(false);
                    }
                }
                // Clears the hit flag that PlayBoom raised, so it stays up only until the next
                // flying Update.
                if (AngelAttack)
                {
                    AngelAttack = false;
                    MiniGameData.Instance.angelAttack = false;
                }
            }
        }
        else
        {
            // Outside Flying, everything is hidden and stopped, and an attack cut short before its
            // explosion starts over on the next Flying frame; this requires the Angel, Arrow and
            // Boom children to exist, otherwise it throws.
            if (state < 3)
            {
                state = 0;
            }
            AngelGO.SetActive(false);
            ArrowGO.SetActive(false);
            BoomGO.SetActive(false);
            ArrowTween.enabled = false;
            AngelAnim.enabled = false;
            BoomEff.Stop();
        }
	}

    /// <summary>
    /// Stopping before playing restarts the explosion from its beginning; state 3 then waits for it
    /// to stop.
    /// </summary>
    public void PlayBoom()
    {
        BoomGO.SetActive(true);
        BoomEff.Stop();
        BoomEff.Play();
        ArrowGO.SetActive(false);
        ArrowTween.enabled = false;
        MiniGameData.Instance.angelAttack = true;
        AngelAttack = true;
        state = 3;
    }
    
    /// <summary>
    /// Arms a new attack from state 0; IsPlaying stays true until the explosion ends.
    /// </summary>
    public void PlayAnim()
    {
        state = 0;
        AngelPlay = true;
    }
}
