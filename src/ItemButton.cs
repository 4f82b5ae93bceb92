/*
 * A bag button holding an item Name and a Selected flag. Setting the flag also shows or hides the
 * optional Focus object, and Start applies the flag to Focus again after Awake has reset it.
 */
using UnityEngine;

public class ItemButton : Button
{
    public tk2dBaseSprite sprite;
    public string Name;
    public GameObject Focus;

    [SerializeField]
    private bool selected = false;
    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;
            if(Focus != null)
                Focus.SetActive(value);
        }
    }

    void Awake()
    {
        Selected = false;
    }

    void Start()
    {
        if(Focus != null)
            Focus.SetActive(selected);
    }
}
