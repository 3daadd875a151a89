using UnityEngine;
using UnityEngine.AI;

public class FriendController : MonoBehaviour {

    Animator m_Animator;
    public GameObject m_StoppingPoint;
    Vector3 stopPoint;
    float remainingDistance;
    bool walking = true;
	void Start () {
        m_Animator = GetComponent<Animator>();
        m_Animator.SetBool("walk", true);
        // The stop point is read once here, so moving m_StoppingPoint later has no effect.
        stopPoint = m_StoppingPoint.transform.position;
    }
	

	// This makes AI Jonnie stop walking near the Player in outside scene of Single Player.
	void Update ()
    {
        remainingDistance = Vector3.Distance(this.transform.position,stopPoint);

        // Stops within 1 unit of the stop point and disables itself, so this runs once.
        if (remainingDistance < 1 && walking == true)
        {
            m_Animator.SetBool("walk", false);
            walking = false;
            this.enabled = false;
        }

    }
}
