using UnityEngine;

//Through this pickItem tells the player what can be done where it stands.
public interface PlayerMovementListener {

    void ItemToPickUp(GameObject item, int animation);
    void PlayerPosition(Vector3 position);
    void PlaceItem(Vector3 position, int animation);
    void ThrowParticles(GameObject target, Vector3 position, int animation);
}
