/*
 * Base for components that receive arrays of InputArgs through InputHandler.
 */
using UnityEngine;

public abstract class InputMonoBehaviour : MonoBehaviour
{
    public abstract void InputHandler( InputArgs[] inputPhase );
}
