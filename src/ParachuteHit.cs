/*
 * When ApplyDamage is called, stops the parachute animation and spline movement and makes the
 * rigidbody non-kinematic so physics moves it. It then raises OnParachuteTorned for any listeners.
 */
using UnityEngine;
using SWS;

public class ParachuteHit : MonoBehaviour {

    public Transform objToBeFall;
    public splineMove sM;
    public Rigidbody rB;
    public Animation anim;

    public delegate void ParachuteTorned();
    public static event ParachuteTorned OnParachuteTorned;
    public void ApplyDamage()
    {
        anim.Stop();
        sM.Stop();
        rB.isKinematic = false;
        if(OnParachuteTorned != null)
        {
            OnParachuteTorned();
        }
    }

}
