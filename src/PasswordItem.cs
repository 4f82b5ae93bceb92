using UnityEngine;

/// <summary>
/// Behaviour has no body yet.
/// </summary>
public class PasswordItem : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
