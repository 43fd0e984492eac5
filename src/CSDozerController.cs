/*
 * Drives the pusher's push. PlayDozerAnim swaps in the glow texture, removes the idle position
 * tween and plays a large or small clip, chosen by spending karma through the GUI manager.
 * DozerAnimFinish puts back the normal texture and a two-second ping-pong idle tween, and the
 * static flag marks the push in between.
 */
using UnityEngine;

public class CSDozerController : MonoBehaviour
{
    public static bool IsDozerAnimPlaying = false;
    public CSGUIManager gui_manager_ref;
    public Texture normalTex;
    public Texture glowTex;

    private CSSoundManager sound_manager;

    /// <summary>
    /// Returns true when the weaker, small push was played.
    /// </summary>
    public bool PlayDozerAnim()
    {
        IsDozerAnimPlaying = true;
        GetSoundManager();
        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_dozer_forward);
        Destroy(gameObject.GetComponent<TweenPosition>());
        GetComponent<Renderer>().material.mainTexture = glowTex;

        bool powerFull = gui_manager_ref.GetPowerTypeAndConsumeKarma();
        string dozerAnim = GetDozerAnim(powerFull);
        GetComponent<Animation>().Play(dozerAnim);

        return !powerFull;
    }

    private string GetDozerAnim(bool large)
    {
        string animToPlay = string.Empty;
        // An unlocked CastleBala quest switches to the magic clips.
        bool isQuestUnlized = CSQuestsManager.Instance.IsQuestUnlocked(QuestType.CastleBala);

        if (isQuestUnlized)
        {
            if (large)
                animToPlay = "MagicDozerLarge";
            else
                animToPlay = "MagicDozerSmall";
        }
        else
        {
            if (large)
                animToPlay = "DozerLarge";
            else
                animToPlay = "DozerSmall";
        }

        return animToPlay;
    }

    void DozerAnimFinish()
    {
        IsDozerAnimPlaying = false;
        // The new tween bounces the dozer between these two positions, two seconds each way.
        TweenPosition tp = gameObject.AddComponent<TweenPosition>();
        tp.from = new Vector3(0.0f, 10.58f, 43.22f);
        tp.to = new Vector3(0.0f, 9.73f, 31.02f);
        tp.style = UITweener.Style.PingPong;
        tp.duration = 2.0f;
        GetComponent<Renderer>().material.mainTexture = normalTex;
    }

    void PlayOutSound()
    {
    }

    void PlayInSound()
    {
    }

    /// <summary>
    /// Looks up the sound manager only while none is cached.
    /// </summary>
    void GetSoundManager()
    {
        if (!sound_manager)
        {
            sound_manager = FindObjectOfType<CSSoundManager>();
        }
    }
}
