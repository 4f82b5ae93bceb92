/*
 * Runs a lights-out board. GameStart scrambles a solved bool grid with random Toggle calls, then
 * spawns one LightItem per cell under this object. Update raycasts each click and finds the tapped
 * item. It then rebuilds the grid from the items' IsOn, applies Toggle, writes the result back and
 * sets IsClear when Solved holds.
 */
using UnityEngine;

// Lights-out: a tap toggles a light and its four neighbours; cleared when every light is on.
public class LightGameController : MonoBehaviour
{
	public Camera GameCamera;
	public LightItem LightItemPrefab;
	public int Width = 3;
	public int Height = 3;
	public float Space = 100f;
	public int Shuffle = 5;
	public bool IsClear;

	LightItem[,] lights;

	public void GameStart()
	{
		transform.Clear();
		IsClear = false;
		lights = new LightItem[Width, Height];
		// Random taps from the solved board keep the puzzle solvable.
		bool[,] on = new bool[Width, Height];
		for (int x = 0; x < Width; x++)
			for (int y = 0; y < Height; y++)
				on[x, y] = true;
		do
		{
			for (int i = 0; i < Shuffle; i++)
				Toggle(on, Random.Range(0, Width), Random.Range(0, Height));
		} while (Shuffle > 0 && Solved(on));
		for (int x = 0; x < Width; x++)
		{
			for (int y = 0; y < Height; y++)
			{
				LightItem item = GameManager.Instantiate<LightItem>(LightItemPrefab);
				item.transform.parent = transform;
				item.X = x;
				item.Y = y;
				// Centres the grid: with Width 3 and Space 100, x values 0, 1 and 2 sit at -100, 0
				// and 100.
				item.transform.localPosition = new Vector3((x - (Width - 1) / 2f) * Space, (y - (Height - 1) / 2f) * Space, 0);
				// After Instantiate, since LightItem.Awake switches the light off.
				item.Initialize(on[x, y]);
				lights[x, y] = item;
			}
		}
	}

	void Toggle(bool[,] on, int x, int y)
	{
		on[x, y] = !on[x, y];
		// Neighbours past an edge are skipped, so a corner tap changes three lights.
		if (x > 0) on[x - 1, y] = !on[x - 1, y];
		if (x < Width - 1) on[x + 1, y] = !on[x + 1, y];
		if (y > 0) on[x, y - 1] = !on[x, y - 1];
		if (y < Height - 1) on[x, y + 1] = !on[x, y + 1];
	}

	bool Solved(bool[,] on)
	{
		foreach (bool b in on)
		{
			if (!b)
				return false;
		}
		return true;
	}

	void Update()
	{
		if (IsClear || lights == null || !Input.GetMouseButtonDown(0))
			return;
		RaycastHit hit;
		if (!Physics.Raycast(GameCamera.ScreenPointToRay(Input.mousePosition), out hit))
			return;
		Transform t = hit.collider.transform;
		// The hit collider may belong to a child, so the search climbs to the first ancestor that
		// has a LightItem.
		while (t != null && t.GetComponent<LightItem>() == null)
			t = t.parent;
		// Ignores items that belong to any other board.
		if (t == null || t.parent != transform)
			return;
		LightItem item = t.GetComponent<LightItem>();
		bool[,] on = new bool[Width, Height];
		for (int x = 0; x < Width; x++)
			for (int y = 0; y < Height; y++)
				on[x, y] = lights[x, y].IsOn;
		Toggle(on, item.X, item.Y);
		for (int x = 0; x < Width; x++)
			for (int y = 0; y < Height; y++)
				lights[x, y].IsOn = on[x, y];
		IsClear = Solved(on);
	}
}
