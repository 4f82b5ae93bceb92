/*
 * On execution, opens the map panel along with its text.
 */
using UnityEngine;
public class S22MapTimeEventItem : TimeEventItem {
    public override void Excute() {
 base.Excute();
 Singleton<GUIGroup>.Instance.Map.Show();
 Singleton<GUIGroup>.Instance.Text.Show(Strings.map);
    }
}
