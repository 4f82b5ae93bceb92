/*
 * Cycles through the Noizes objects: every SpaceTime seconds the next index becomes the only
 * active one, wrapping to 0. With SpaceTime 2, the first switch comes after 2 s.
 */
using UnityEngine;

public class NoieEffect : MonoBehaviour {
    public GameObject[] Noizes;
    public int CurrentIndex = 0;
    public float SpaceTime = 2;
    public float OperateTime = 0;

    void Update ()
    {
        OperateTime += Time.deltaTime;

        if(OperateTime >= SpaceTime)
        {
            OperateTime = 0;
            CurrentIndex++;
            if (CurrentIndex >= Noizes.Length) CurrentIndex = 0; 
            for (var i = 0; i < Noizes.Length; i++)
            {   
                Noizes[i].SetActive(CurrentIndex == i);
            }
        }
	}
}
