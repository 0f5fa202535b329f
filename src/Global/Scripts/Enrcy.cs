/*
 * Only holds a public SpriteRenderer reference; it has no behaviour.
 */
using UnityEngine;

public class Enrcy : MonoBehaviour {
    public SpriteRenderer vSprite;
}
