/*
 * Plays and stops sound effects, using one AudioSource for each Sound value and choosing it
 * through a chain of equality checks. Play does nothing when PreferenceManager reports that sound
 * is off. One-shot sounds can overlap. TankMove is started with Play and skipped while it is
 * already playing, so calling it every frame keeps a single instance going. Exceptions in either
 * method are logged with Debug.Log and not rethrown.
 */
using UnityEngine;
using System.Collections;

public class Tank3DSoundManager : MonoBehaviour
{
    public enum Sound
    {
        TurretFire, TankFire, HitExplosion, Garage, TankMove, Purchase
    }
    
    public AudioSource TurretFire;
    public AudioSource TankFire;
    public AudioSource HitExplosion;
    public AudioSource Garage;
    public AudioSource TankMove;
    public AudioSource Purchase;
    private float MoveVolume = 0.6f;
    
    void Start()
    {

    }

    void Update()
    {

    }

    public void Play(Sound sound)
    {
		if (!PreferenceManager.getSoundStatus ()) return;

		try
		{
	        if (sound == Sound.TurretFire)
	        {
	            TurretFire.PlayOneShot(TurretFire.clip);
	           
			 }
	        if (sound == Sound.TankFire)
	        {
	            TankFire.PlayOneShot(TankFire.clip);
	        }
	        if (sound == Sound.HitExplosion)
	        {
	            HitExplosion.PlayOneShot(HitExplosion.clip);
	        }
	        if (sound == Sound.Garage)
	        {

	            // Garage plays twice: once after 0.5 s and again 3 s later, through DelayedPlay. A
	            // new call does not cancel delayed plays that are still waiting.
	            StartCoroutine(DelayedPlay(Garage,0.5f, 3.0f));


	        }
	        if (sound == Sound.TankMove)
	        {
	            if (!TankMove.isPlaying)
	                TankMove.Play();
		    }
	        if (sound == Sound.Purchase)
	        {
	            Purchase.PlayOneShot(Purchase.clip);
	        }
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}
    }
    IEnumerator DelayedPlay(AudioSource source, float delay, float repeatDelay)
    {
        yield return new WaitForSeconds(delay);
        source.PlayOneShot(source.clip);
        yield return new WaitForSeconds(repeatDelay);
        source.PlayOneShot(source.clip);
    }
    /// <summary>
    /// Purchase has no branch here, so Stop(Sound.Purchase) has no effect. Unlike Play, Stop is not
    /// gated by the sound preference.
    /// </summary>
    public void Stop(Sound sound)
    {
		try
		{
	        if (sound == Sound.TurretFire)
	        {
	            TurretFire.Stop();
	        }
	        if (sound == Sound.TankFire)
	        {
	            TankFire.Stop();
	        }
	        if (sound == Sound.HitExplosion)
	        {
	            HitExplosion.Stop();
	        }
	        if (sound == Sound.Garage)
	        {
	            Garage.Stop();
	        }

	        if (sound == Sound.TankMove)
	        {
	            TankMove.Stop();
	        }
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}

	}
   
}
