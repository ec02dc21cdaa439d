/*
 * Detonates the first time a collider whose name contains Foot enters the trigger. It hides the
 * mine's mesh, its red light and an optional commando parent, then calls ExplosionEffect.
 * ExplosionEffect moves the explosion to the given point, emits its particles, plays the sound,
 * fails the level and raises OnBlast.
 */
using UnityEngine;

public class Mine : MonoBehaviour {

    public Transform explosion;
    public AudioSource audio_;
    public MeshRenderer mesh_;
    public GameObject redLight;
    public GameObject commandoParent;

    public delegate void Blast();
    public static event Blast OnBlast;

    bool once;
    void OnTriggerEnter(Collider other)
    {
        // The match is on the name rather than a tag, so any collider with Foot in its name sets
        // the mine off.
        if(other.name.Contains("Foot") && !once)
        {
            once = true;
            if(commandoParent)
            {
                commandoParent.SetActive(false);
            }
            mesh_.enabled = false;
            redLight.SetActive(false);
            ExplosionEffect(transform.position);
        }
    }
	
    /// <summary>
    /// Because it is public it can be called directly with any position, and it fails the level
    /// whoever the caller is.
    /// </summary>
    public void ExplosionEffect(Vector3 position)
    {
        explosion.transform.position = position;
        explosion.gameObject.SetActive(true);
        if(explosion.GetComponent<ParticleEmitter>())
        {
            explosion.GetComponent<ParticleEmitter>().Emit();
        }
        foreach (Transform child in explosion.transform)
        {
            child.GetComponent<ParticleEmitter>().Emit();
        }

        audio_.Play();
        SessionManager.gameOverReason = "Oh shoot! You lost your health.";
        SessionManager.isLevelFailed = true;
        if (OnBlast != null)
        {
            OnBlast();
        }
    }

}
