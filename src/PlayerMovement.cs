using UnityEngine;

//This class is attached to each player skin. pickItem tells it what can be done at a spot, and the action
//button calls DoAction to do it: pick up the item, place the carried item, or throw at the target.
public class PlayerMovement : MonoBehaviour, PlayerMovementListener {

    enum Action { None, PickUp, Place, Throw }

    Action action;
    int m_Animation;
    GameObject actionItem;
    GameObject carriedItem;
    Vector3 actionPosition;

    public void ItemToPickUp(GameObject item, int animation)
    {
        Keep(Action.PickUp, item, animation);
    }

    public void PlayerPosition(Vector3 position)
    {
        transform.position = position;
    }

    public void PlaceItem(Vector3 position, int animation)
    {
        Keep(Action.Place, carriedItem, animation);
        actionPosition = position;
    }

    public void ThrowParticles(GameObject target, Vector3 position, int animation)
    {
        Keep(Action.Throw, target, animation);
    }

    void Keep(Action next, GameObject item, int animation)
    {
        action = next;
        actionItem = item;
        m_Animation = animation;
    }

    /// <summary>
    /// Called by the action button. Plays the animation numbered by m_Animation and does what was kept.
    /// </summary>
    public void DoAction()
    {
        if (action == Action.None || actionItem == null)
            return;
        GetComponent<Animator>().Play("Action" + m_Animation);
        if (action == Action.PickUp)
        {
            actionItem.SetActive(false);
            carriedItem = actionItem;
        }
        else if (action == Action.Place)
        {
            actionItem.transform.position = actionPosition;
            actionItem.SetActive(true);
            carriedItem = null;
        }
        else
        {
            // The spider net is removed.
            actionItem.SetActive(false);
        }
        action = Action.None;
    }
}
