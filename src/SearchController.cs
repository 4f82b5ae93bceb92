/*
 * Declares a MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;

public class SearchController : MonoBehaviour {
    
}
