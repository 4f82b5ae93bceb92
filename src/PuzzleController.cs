/*
 * Runs a sliding-tile puzzle on a GridX by GridY board. UserData lists tile numbers row by row,
 * with the value Ana marking the empty cell, and is stored under SaveKey as comma-separated text.
 * GameStart loads that list and builds one PuzzleItem per non-empty cell. A tap slides tiles
 * toward the hole, ReFormatMatrix re-indexes the board and rewrites UserData, and CheckCompleted
 * compares the board with Answer.
 */
using Formats;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System;

public class PuzzleController : EscapeSmallGame
{
    public int GridX = 4;
    public int GridY = 4;
    public Vector2 GridSize = new Vector2(100, 100);
    public Transform PuzzleItemParent;
    public PuzzleItem PuzzleItemPrefab;
    public PuzzleItem[,] PuzzleItems;
    public int[] Stage;
    public List<int> UserData;
    public int[] Answer;
    public tk2dSpriteAnimation SpriteAnimation;

    public Texture[] Textures;
    public string SaveKey;

    public float startX = 0;
    public float startY = 0;
    public float Space = 10;
    public int Ana = 15;

    public override void GameStart()
    {
        LoadGame();
        CreateMatrix();
    }

    public override void LoadGame()
    {
        UserData.Clear();
        // This copy of Stage survives only when the stored string is empty; otherwise the saved or
        // default layout replaces it.
        UserData.AddRange(Stage);
        // The default has 16 entries for a 4 by 4 board, and 15, the Ana value, comes last, so the
        // hole starts at the bottom right.
        var userData = PlayerPrefs.GetString(SaveKey, "1,14,5,3,0,2,9,6,8,11,12,7,13,4,10,15");

        // Convert.ToInt32 throws a FormatException on any part that is not a number.
        if (!string.IsNullOrEmpty(userData)) UserData = userData.Split(',').ToList().ConvertAll(s => Convert.ToInt32(s));
    }


    public void CheckCompleted()
    {
        var index = 0;
        var completed = true;
        for(var y = 0; y < GridY; y++)
        {
            for(var x = 0; x < GridX; x++)
            {
                // Empty cells are skipped, so only tiles are compared and the hole's position is
                // not checked against Answer.
                if(PuzzleItems[y,x] != null)
                    completed &= (Answer[index] == PuzzleItems[y,x].Number);
                index++;
            }
        }
        if(completed == true)
        {
            GameClear();
        }
        else
        {
            ((GamePanel)Parent).SetUnlockButton(true);
            ((GamePanel)Parent).Message.text = Localize.Format(Strings.desc_s2puzzle);
        }
    }

    public override void Unlock()
    {
        // With the layout set to a copy of Answer, each tile's Number matches Answer at its index,
        // so the CheckCompleted call below ends in GameClear.
        UserData = Answer.ToList();
        SaveGame();
        CreateMatrix();
        CheckCompleted();
    }

    public override void SaveGame()
    {
        PlayerPrefs.SetString(SaveKey, string.Join(",", UserData.ConvertAll(i => i.ToString()).ToArray()));
    }

    public void CreateMatrix()
    {
        PuzzleItemParent.Clear();

        PuzzleItems = new PuzzleItem[GridY,GridX];
        // Centres the grid on the parent. With 4 columns, size 100 and space 10: -(440)/2 + 55 =
        // -165. The columns then sit at -165, -55, 55, 165.
        startX = (GridX * GridSize.x + GridX * Space) / -2 + (Space + GridSize.x) / 2;
        // The same centring for rows, which run downward: with 4 rows it gives 165, so rows sit at
        // 165, 55, -55 and -165.
        startY = (GridY * GridSize.y + GridY * Space) / 2 + (Space + GridSize.y) / -2;
        var index = 0;
        for(var y = 0; y < GridY; y++)
        {
            for(var x = 0; x < GridX; x++)
            {
                // Cells holding Ana get no item and stay null, and MovePuzzleItem treats that null
                // as the hole.
                if((UserData[index] != Ana))
                {
                    var item = GameManager.Instantiate<PuzzleItem>(PuzzleItemPrefab);
                    item.transform.parent = PuzzleItemParent;
                    item.transform.localPosition = GetPosition(y, x);
                    ((BoxCollider)item.collider).size = new Vector3(GridSize.x, GridSize.y, 1);
                    // Textures is indexed by tile number, so it needs an entry for every number in
                    // UserData other than Ana.
                    item.Sprite.material.SetTexture("_MainTex", Textures[UserData[index]]);
                    item.Number = UserData[index];

                    item.X = x;
                    item.Y = y;

                    PuzzleItems[y,x] = item;
                }
                index++;
            }
        }
    }

    public Vector3 GetPosition(int y, int x)
    {
        // With the default sizes, column 2, row 1 gives x = 2 * 110 - 165 = 55 and y = -110 + 165
        // = 55.
        return new Vector3(x * (GridSize.x + Space) + startX, y * -(GridSize.y + Space) + startY);
    }

    protected virtual void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            var ray = GameCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit; 
            if(Physics.Raycast(ray, out hit))
            {
                var item = hit.collider.gameObject.GetComponent<PuzzleItem>();
                if(item != null)
                {
                    MovePuzzleItem(item);
                    GameManager.Sound.PlaySE(Sounds.se_partslide);
                }
            }
        }
    }

    /// <summary>
    /// Tries down, up, right, then left, and takes the first direction with an empty cell along the
    /// tile's column or row. Every tile from the tapped one up to that hole shifts one step toward
    /// it. For example, in a column with tiles at rows 0 to 2 and the hole at row 3, tapping row 1
    /// gives moveCount 2, and rows 2 and 1 become 3 and 2. Only the tiles' X and Y change here.
    /// </summary>
    void MovePuzzleItem(PuzzleItem item)
    {
        var isMoved = false;
        var moveCount = 0;

        //Down
        for(var y = item.Y; y < GridY; y++)
        {
            var movableItem = PuzzleItems[y,item.X];
            if(movableItem == null)
            {
                isMoved = true;
                break;
            }
            moveCount++;
        }
        if(isMoved == true)
        {
            for(var y = item.Y + moveCount - 1; y >= item.Y; y--)
            {
                PuzzleItems[y,item.X].Y++;
                var puzzleItem = PuzzleItems[y, item.X];
                iTween.MoveTo(puzzleItem.gameObject, iTween.Hash("position", GetPosition(puzzleItem.Y, puzzleItem.X), "islocal", true, "time", 0.5f));
            }
            ReFormatMatrix();
            return;
        }

        //Up
        moveCount = 0;
        for(var y = item.Y; y >= 0; y--)
        {
            var movableItem = PuzzleItems[y,item.X];
            if(movableItem == null)
            {
                isMoved = true;
                break;
            }
            moveCount++;
        }
        if(isMoved == true)
        {
            // The moveCount tiles end at the tapped one, so the run starts moveCount - 1 rows
            // above it.
            for(var y = item.Y - (moveCount - 1); y <= item.Y; y++)
            {
                PuzzleItems[y,item.X].Y--;
                var puzzleItem = PuzzleItems[y, item.X];
                iTween.MoveTo(puzzleItem.gameObject, iTween.Hash("position", GetPosition(puzzleItem.Y, puzzleItem.X), "islocal", true, "time", 0.5f));
            }
            ReFormatMatrix();
            return;
        }


        //Right
        var isMoved2 = false;
        var moveCount2 = 0;
        for(var x = item.X; x < GridX; x++)
        {
            var movableItem = PuzzleItems[item.Y,x];
            if(movableItem == null)
            {
                isMoved2 = true;
                break;
            }
            moveCount2++;
        }
        if(isMoved2 == true)
        {
            for(var x = item.X + moveCount2 - 1; x >= item.X; x--)
            {
                PuzzleItems[item.Y,x].X++;
                var puzzleItem = PuzzleItems[item.Y, x];
                iTween.MoveTo(puzzleItem.gameObject, iTween.Hash("position", GetPosition(puzzleItem.Y, puzzleItem.X), "islocal", true, "time", 0.5f));
            }
            ReFormatMatrix();
            return;
        }

        //Left
        moveCount2 = 0;
        for(var x = item.X; x >= 0; x--)
        {
            var movableItem = PuzzleItems[item.Y,x];
            if(movableItem == null)
            {
                isMoved2 = true;
                break;
            }
            moveCount2++;
        }
        if(isMoved2 == true)
        {
            for(var x = item.X - (moveCount2 - 1); x <= item.X; x++)
            {
                PuzzleItems[item.Y,x].X--;
                var puzzleItem = PuzzleItems[item.Y, x];
                iTween.MoveTo(puzzleItem.gameObject, iTween.Hash("position", GetPosition(puzzleItem.Y, puzzleItem.X), "islocal", true, "time", 0.5f));
            }
            ReFormatMatrix();
            return;
        }
    }

    /// <summary>
    /// Rebuilds the array from each tile's X and Y, because MovePuzzleItem only changed those
    /// fields. Collecting all tiles before clearing keeps a tile from being overwritten by one
    /// moved into its cell. UserData is then rewritten row by row, with Ana for empty cells, and
    /// the board is checked.
    /// </summary>
    public void ReFormatMatrix()
    {
        var items = new List<PuzzleItem>();
        for(var y = 0; y < GridY; y++)
        {
            for(var x = 0; x < GridX; x++)
            {
                items.Add(PuzzleItems[y, x]);
            }
        }
        for(var y = 0; y < GridY; y++)
        {
            for(var x = 0; x < GridX; x++)
            {
                PuzzleItems[y,x] = null;
            }
        }
        foreach(var item in items)
        {
            if(item != null)
                PuzzleItems[item.Y, item.X] = item;
        }

        var index = 0;
        for(var y = 0; y < GridY; y++)
        {
            for(var x = 0; x < GridX; x++)
            {
                if(PuzzleItems[y, x] != null)
                    UserData[index] = PuzzleItems[y, x].Number;
                else
                    UserData[index] = Ana;
                index++;
            }
        }

        CheckCompleted();
    }

    void OnDrawGizmos()
    {
        // PuzzleItems is built only at runtime, so a sphere is drawn on each occupied cell only
        // while playing.
        if (Application.isPlaying == true)
        {
            for (var y = 0; y < GridY; y++)
            {
                for (var x = 0; x < GridX; x++)
                {
                    if (PuzzleItems[y, x] != null)
                    {
                        Gizmos.DrawSphere(GetPosition(y, x) + transform.position, 6);
                    }
                }
            }
        }
    }
}
