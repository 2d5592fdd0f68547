/*
 * Holds a button's size and screen-fraction position, with no behaviour of its own.
 */
using UnityEngine;

public class MobileButtonProperties : MonoBehaviour {

    public float buttonSize = 0.15f;
    public float positionX = 0.5f;
    public float positionY = 0.5f;
}
