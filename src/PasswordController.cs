/*
 * GameStart empties this transform's children and puts one new PasswordItemPrefab instance under
 * it.
 */
using UnityEngine;

public class PasswordController : MonoBehaviour
{
    public GameObject PasswordItemPrefab;
    public void GameStart()
    {
        this.transform.Clear();

        var node = GameManager.Instantiate(PasswordItemPrefab);
        node.transform.parent = transform;
    }
}
