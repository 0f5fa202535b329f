/*
 * Relays anything entering this trigger to an ancestor's BonusCollistion.fBomdObject.
 */
using UnityEngine;

public class BulletItem : MonoBehaviour {

	void OnTriggerEnter (Collider other) 
	{
        // The object's name picks the ancestor: boxTwo uses its parent, box goes three levels up,
        // and any other name goes two levels up.
        if (name == "boxTwo")
            transform.parent.GetComponent<BonusCollistion>().fBomdObject(other.gameObject);
        else if (name == "box")
            transform.parent.parent.parent.GetComponent<BonusCollistion>().fBomdObject(other.gameObject);
        else
            transform.parent.parent.GetComponent<BonusCollistion>().fBomdObject(other.gameObject);
	}   
}
