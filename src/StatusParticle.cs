/*
 * Plays the particle effects for burn, stun, slow and mana burn when ImpactProperty applies them
 * to a character.
 */
using UnityEngine;

public class StatusParticle : MonoBehaviour {

    public ParticleSystem burning;
    public ParticleSystem stun;
    public ParticleSystem slow;
    public ParticleSystem manaburn;

    public void initBurn()
    {
        burning.Play();
    }

    public void initStun()
    {
        stun.Play();
    }

    public void manaBurned()
    {
        manaburn.Play();
    }

    public void initSlow()
    {
        slow.Play();
    }

    /// <summary>
    /// Slow is the only effect here with a stop method.
    /// </summary>
    public void stopSlow()
    {
        slow.Stop();
    }

}
