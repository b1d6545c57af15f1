/*
 * Loads a fixed set of sound clips once from Resources into a static array indexed by SfxIndex,
 * then plays them on request. Initialize must run before anything is heard: until then Sfx returns
 * null and both PlaySfx overloads do nothing. The static Audio flag acts as a global mute checked
 * on every play, and Initialize switches it on. Clips play either as a detached one-off at the
 * origin or through an AudioSource the caller supplies.
 */
using UnityEngine;

public class SoundManager
{
    /// <summary>
    /// Each member's integer value is its slot in soundEffect, so ENUM_COUNT must stay last: it
    /// sizes the array, and a member added after it would index past the end.
    /// </summary>
    public enum SfxIndex
    {
        BEEP1,
		BEEP2,
		JUMP,
		STING,
		FALL,
		HELICOPTER,
		PROPEL_UP, 	
		DIVE,
		DRUMROLL,
		RUSTLE,
        CHEER,      
        STAR1,
        STAR2,
        STAR3,
        GUNSHOT,
        COLLECTIBLE1,
        SHIELD_APPEAR,
        SHIELD_DAMAGE,
        SHIELD_DISAPPEAR,
        SHIELD_FADE,
        SHIELD,
        NOTIFY1,
        NOTIFY2,
        BURST_START,
        BURST,
        POACHER1_APPEAR, 
        POACHER1_CATCH,
        POACHER1_MAD,
        POACHER1_LAUGH,
        POACHER2_LAUGH,
        POACHER2_FAIL,
        POACHER2_UP,
        POACHER2_DOWN,
        LEVEL_UP,
        EAGLE,
        WARNING,
        WINGS,
        UPGRADE,
        HALO_DISAPPEAR,
        BUTTERFLY,     
        REVIVE,    
        WINGS_BIG,
        HIT,    
        EAGLE_CRY,   
        WIND1,     
        WIND2,   
        WIND3,    
        PAGE,    
        LABORATORY1,    
        DOOR_CLOSED,    
        CRICKETS,   
        ROOSTER,    
        KNOCK,   
        DARK,    
        SPITOON,    
        LABORATORY2,    
        GLASS,    
        WARNING2,     
        CURSOR,     
        ENUM_COUNT
    }
    
    /// <summary>
    /// Global mute switch read by both PlaySfx overloads; false silences all playback without
    /// unloading clips. Initialize sets it to true, so to start muted it has to be cleared after
    /// Initialize.
    /// </summary>
    public static bool Audio  { get; set;}
    /// <summary>
    /// Guards Initialize against reloading and gates Sfx; it is public, so outside code can also
    /// clear it, which makes Sfx return null again.
    /// </summary>
    public static bool isInitialized = false;
    
    public static void Initialize()
    {
        // Repeated calls return here, so clips load only once and a mute set later through Audio
        // is not overwritten.
        if (isInitialized) return;
    
        // Unpauses the global listener so clips are audible even if it was paused before
        // initialization.
        AudioListener.pause = false;
        SoundManager.Audio = true;
        SoundManager.isInitialized = true;
        
        // One slot per SfxIndex member; a slot stays null if its Resources.Load finds nothing or
        // the asset is not an AudioClip, because the as cast yields null.
        soundEffect = new AudioClip[(int)SoundManager.SfxIndex.ENUM_COUNT];
        
		soundEffect[(int)SoundManager.SfxIndex.JUMP] = Resources.Load("jump") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.HELICOPTER] = Resources.Load("helicopter") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.FALL] = Resources.Load("fall") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.PROPEL_UP] = Resources.Load("propel up") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.STING] = Resources.Load("sting") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.DIVE] = Resources.Load("dive") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.DRUMROLL] = Resources.Load("drumroll") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.RUSTLE] = Resources.Load("rustle") as AudioClip;

		soundEffect[(int)SoundManager.SfxIndex.BEEP1] = Resources.Load("beep1") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.BEEP2] = Resources.Load("beep2") as AudioClip;
		soundEffect[(int)SoundManager.SfxIndex.CHEER] = Resources.Load("cheering") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.STAR1] = Resources.Load("star1") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.STAR2] = Resources.Load("star2") as AudioClip; 
        soundEffect[(int)SoundManager.SfxIndex.STAR3] = Resources.Load("star3") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.GUNSHOT] = Resources.Load("gunshot") as AudioClip;	
        soundEffect[(int)SoundManager.SfxIndex.COLLECTIBLE1] = Resources.Load("collectible1") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.SHIELD] = Resources.Load("shield") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.SHIELD_FADE] = Resources.Load("shield_fade") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.SHIELD_DISAPPEAR] = Resources.Load("shield_disappear") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.SHIELD_APPEAR] = Resources.Load("shield_appear") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.SHIELD_DAMAGE] = Resources.Load("shield_damage") as AudioClip;

        soundEffect[(int)SoundManager.SfxIndex.NOTIFY1] = Resources.Load("notify1") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.NOTIFY2] = Resources.Load("notify2") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.BURST_START] = Resources.Load("flash1") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.BURST] = Resources.Load("burst") as AudioClip;
      
        soundEffect[(int)SoundManager.SfxIndex.POACHER1_APPEAR] = Resources.Load("poacher_catch") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.POACHER1_CATCH] = Resources.Load("poacher_catch2") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.POACHER1_LAUGH] = Resources.Load("poacher_laugh") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.POACHER1_MAD] = Resources.Load("poacher_mad") as AudioClip;
    
        soundEffect[(int)SoundManager.SfxIndex.POACHER2_DOWN] = Resources.Load("poacher2_down") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.POACHER2_UP] = Resources.Load("poacher2_up") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.POACHER2_LAUGH] = Resources.Load("poacher2_laugh") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.POACHER2_FAIL] = Resources.Load("poacher2_fail") as AudioClip;

        soundEffect[(int)SoundManager.SfxIndex.LEVEL_UP] = Resources.Load("level_up") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.EAGLE] = Resources.Load("eagle") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.WARNING] = Resources.Load("warning") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.WINGS] = Resources.Load("wings_flutter") as AudioClip;
        // UPGRADE reuses the star3 asset and HALO_DISAPPEAR below reuses shield_disappear, so two
        // indices share one clip; replacing that file changes both sounds.
        soundEffect[(int)SoundManager.SfxIndex.UPGRADE] = Resources.Load("star3") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.HALO_DISAPPEAR] = Resources.Load("shield_disappear") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.BUTTERFLY] = Resources.Load("butterfly") as AudioClip;

        soundEffect[(int)SoundManager.SfxIndex.REVIVE] =  Resources.Load("revive") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.HIT] =  Resources.Load("hit") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.WINGS_BIG] =  Resources.Load("wings") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.EAGLE_CRY] =  Resources.Load("eagle_cry") as AudioClip;

        soundEffect[(int)SoundManager.SfxIndex.WIND1] =  Resources.Load("wind_1") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.WIND2] =  Resources.Load("wind_2") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.WIND3] =  Resources.Load("wind_3") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.PAGE] =  Resources.Load("page_turn") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.LABORATORY1] =  Resources.Load("laboratory1") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.DOOR_CLOSED] =  Resources.Load("door_close") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.CRICKETS] =  Resources.Load("crickets") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.ROOSTER] =  Resources.Load("rooster") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.KNOCK] =  Resources.Load("knock") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.DARK] =  Resources.Load("dark") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.SPITOON] =  Resources.Load("spitoon") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.LABORATORY2] =  Resources.Load("laboratory2") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.GLASS] =  Resources.Load("glass") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.WARNING2] =  Resources.Load("warning2") as AudioClip;
        soundEffect[(int)SoundManager.SfxIndex.CURSOR] =  Resources.Load("cursor") as AudioClip;
    }   
   
    /// <summary>
    /// Returns null before Initialize instead of touching the still-null array; passing ENUM_COUNT
    /// indexes past the end and throws.
    /// </summary>
    public static AudioClip Sfx(SfxIndex index)     
    {
        if (!SoundManager.isInitialized) return null;
        return soundEffect[(int)index];
    }
    
    /// <summary>
    /// Plays a one-off at the world origin through AudioSource.PlayClipAtPoint, which creates a
    /// temporary source that removes itself after the clip; nothing happens when the clip is
    /// missing or Audio is false.
    /// </summary>
    public static void PlaySfx(SfxIndex index)    
    {
        if (Sfx(index) != null && SoundManager.Audio)
            AudioSource.PlayClipAtPoint(Sfx(index), new Vector3(0, 0, 0), 100);
	}
    
    /// <summary>
    /// Routes through an existing AudioSource: a looping source has its clip replaced and
    /// restarted, so the new sound keeps looping, while a non-looping source overlays the clip with
    /// PlayOneShot and keeps its own clip. The source must not be null whenever a clip would play.
    /// </summary>
    public static void PlaySfx(SfxIndex index, AudioSource source) 
    {
        if (Sfx(index) != null && SoundManager.Audio)
        {
            if (source.loop)
            {
                source.clip = Sfx(index);
			    source.Play();
			}
			else
			{
			    source.PlayOneShot(Sfx(index));
			}
		}
    }
    
    /// <summary>
    /// Null until Initialize allocates it; Sfx is its only reader.
    /// </summary>
    static AudioClip[] soundEffect = null;
}
