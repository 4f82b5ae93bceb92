/*
 * Holds the answer objects whose taps MatchController counts toward clearing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchItem : MonoBehaviour {
    public List<GameObject> Answers;
}
