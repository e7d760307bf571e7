/*
 * Drives one bomb drop on the highlighted grid cells. Create builds the bomb sprites and records
 * which cell indices they cover. Update advances the sprites each frame and, as each one finishes,
 * asks the grid manager to start bombing its cells; Finished turns true once every sprite is gone
 * and every recorded cell reports BOMBED. LINE and SCATTER bombs get one sprite per highlighted
 * cell, while every other type gets a single sprite covering all highlighted cells. Destroy
 * empties both lists and must run before Create is reused, because Create only appends.
 */
using UnityEngine;
using System.Collections.Generic;

//=======================================================================================================================
//=======================================================================================================================
public class XBombManager
{
    XGameManager m_gameManager;
    /// <summary>
    /// Slots become null once their sprite has finished and been destroyed; Update counts null
    /// slots as done rather than removing them, so indices stay stable.
    /// </summary>
    List<XSpriteBomb> m_bombSpriteList = new List<XSpriteBomb>();
    /// <summary>
    /// Every grid index covered by this drop, in grid order, which Update checks for the BOMBED
    /// state.
    /// </summary>
    List<int> m_bombGridList = new List<int>();
    bool m_bFinished;
    bool m_bBombHit;
    bool m_bSubmarineFound;
    XBOMB_TYPE m_bombType = XBOMB_TYPE.NONE;
                                        //NORMAL,BIG,SUPER,MEGA,GIGA,LINE,SCATTER,RADAR,NONE
    int[] m_bombAudio = new int[(int)XBOMB_TYPE.MAX];


    //===================================================================================================================
    public XBombManager(XGameManager gameManager)
    {
        m_gameManager = gameManager;

        m_bombAudio[0] = m_gameManager.AudioManager.FindAudioIndex("Sound/Falling0");     //NORMAL
        m_bombAudio[1] = m_gameManager.AudioManager.FindAudioIndex("Sound/Falling1");     //BIG
        m_bombAudio[2] = m_gameManager.AudioManager.FindAudioIndex("Sound/Falling1");     //SUPER
        m_bombAudio[3] = m_gameManager.AudioManager.FindAudioIndex("Sound/Missile0");     //MEGA
        m_bombAudio[4] = m_gameManager.AudioManager.FindAudioIndex("Sound/Missile1");     //GIGA
        m_bombAudio[5] = m_gameManager.AudioManager.FindAudioIndex("Sound/Missile0");     //LINE
        m_bombAudio[6] = m_gameManager.AudioManager.FindAudioIndex("Sound/Falling1");     //SCATTER
        m_bombAudio[7] = -1;                                                              //RADAR
    }

    //===================================================================================================================
    public static string GetBombName(XBOMB_TYPE bombType)
    {
        if (bombType == XBOMB_TYPE.NORMAL) return "GRENADE";
        else if (bombType == XBOMB_TYPE.BIG) return "BOMB";
        else if (bombType == XBOMB_TYPE.SUPER) return "DYNAMITE";
        else if (bombType == XBOMB_TYPE.MEGA) return "MEGA BOMB";
        else if (bombType == XBOMB_TYPE.GIGA) return "GIGA BOMB";
        else if (bombType == XBOMB_TYPE.LINE) return "LINEAR BOMB";
        else if (bombType == XBOMB_TYPE.SCATTER) return "SCATTER BOMB";
        else if (bombType == XBOMB_TYPE.RADAR) return "RADAR";
        // NONE and any value not matched above fall through to here.
        return "NONE";
    }

    //===================================================================================================================
    public static int GetBombBonus(XBOMB_TYPE bombType)
    {
        if (bombType == XBOMB_TYPE.NORMAL) return 50;
        else if (bombType == XBOMB_TYPE.BIG) return 150;
        else if (bombType == XBOMB_TYPE.SUPER) return 200;
        else if (bombType == XBOMB_TYPE.MEGA) return 250;
        else if (bombType == XBOMB_TYPE.GIGA) return 300;
        else if (bombType == XBOMB_TYPE.LINE) return 250;
        else if (bombType == XBOMB_TYPE.SCATTER) return 300;
        else if (bombType == XBOMB_TYPE.RADAR) return 500;
        // NONE and any value not matched above score 0.
        return 0;
    }

    //===================================================================================================================
    public bool Finished { get { return m_bFinished; } }

    //===================================================================================================================
    public bool BombHit
    {
        set { m_bBombHit = value; }
        get { return m_bBombHit; }
    }

    //===================================================================================================================
    public bool SubmarineFound
    {
        set { m_bSubmarineFound = value; }
        get { return m_bSubmarineFound; }
    }

    //===================================================================================================================
    public void Create(XBOMB_TYPE bombType, bool bSelectHorizontal)
    {
        m_bombType = bombType;
        if (IsMultiBomb(m_bombType))
        {
            // Multi bombs: each highlighted cell gets its own sprite, and that sprite covers only
            // its own cell.
            for (int i = 0; i < m_gameManager.GridManager.GetGridInfoCount(); i++)
            {
                XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt(i);
                if (gridInfo.Highlighted)
                {
                    Vector2 pos = gridInfo.m_worldPosCenter;

                    // The third argument grows with the number of sprites already built, giving 0,
                    // 0.2 and 0.4 for the first three highlighted cells. The draw layer below is
                    // that same count, so later sprites get higher layer numbers.
                    XSpriteBomb spriteBomb = new XSpriteBomb(m_gameManager, m_bombType, m_bombSpriteList.Count * 0.2f, m_bombAudio[(int)m_bombType]);
                    spriteBomb.Create();
                    spriteBomb.SetRelativeSize(m_gameManager.GridManager.GridSize);
                    spriteBomb.SetPos(new Vector3(pos.x, pos.y));
                    spriteBomb.SetDrawLayer(m_bombSpriteList.Count);

                    // LINE sprites start rotated -30 degrees; a horizontal selection shifts them a
                    // further -90.
                    if (bombType == XBOMB_TYPE.LINE)
                    {
                        spriteBomb.SetRotation(-30.0f);
                        if (bSelectHorizontal)
                        {
                            spriteBomb.ShiftRotation(-90.0f);
                        }
                    }

                    spriteBomb.AddBombGridIndex(i);
                    m_bombGridList.Add(i);
                    m_bombSpriteList.Add(spriteBomb);
                }
            }
            // Re-sorts the bomb layer once, after every draw layer above has been assigned.
            JSprite.SortDrawingOrder("SpriteManager_Bomb");
        }
        else
        {
            // Single bombs: one sprite at the center of the highlight, owning every highlighted
            // cell found in the loop below.
            Vector2 pos = m_gameManager.GridManager.GetHighlightCenterPos();
            XSpriteBomb spriteBomb = new XSpriteBomb(m_gameManager, m_bombType, 0.0f, m_bombAudio[(int)m_bombType]);
            spriteBomb.Create();
            spriteBomb.SetRelativeSize(m_gameManager.GridManager.GridSize);
            spriteBomb.SetPos(new Vector3(pos.x, pos.y));

            for (int i = 0; i < m_gameManager.GridManager.GetGridInfoCount(); i++)
            {
                XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt(i);
                if (gridInfo.Highlighted)
                {
                    spriteBomb.AddBombGridIndex(i);
                    m_bombGridList.Add(i);
                }
            }
            m_bombSpriteList.Add(spriteBomb);
        }

        // Flags reset last, so a reused manager starts unfinished with no hit or submarine
        // recorded.
        m_bSubmarineFound = false;
        m_bBombHit = false;
        m_bFinished = false;
    }

    //===================================================================================================================
    public void Destroy()
    {
        // Slots already nulled by Update were destroyed there and are skipped.
        for (int i = 0; i < m_bombSpriteList.Count; i++)
        {
            if (m_bombSpriteList[i] != null)
            {
                m_bombSpriteList[i].Destroy();
                m_bombSpriteList[i] = null;
            }
        }
        m_bombSpriteList.Clear();
        m_bombGridList.Clear();
    }

    //===================================================================================================================
    public void Update(float deltaTime)
    {
        // Once finished, Update does nothing more until Create resets the flag.
        if (!m_bFinished)
        {
            int doneCount = 0;
            for (int i = 0; i < m_bombSpriteList.Count; i++)
            {
                if (m_bombSpriteList[i] != null)
                {
                    m_bombSpriteList[i].Update(Time.deltaTime);
                    // On the frame a sprite finishes, each of its cells is handed to the grid
                    // manager, then the sprite is destroyed and its slot nulled. That slot is
                    // counted as done only from the next frame.
                    if (m_bombSpriteList[i].Finished)
                    {
                        //--Record the bomb for the changed grid.
                        for (int j = 0; j < m_bombSpriteList[i].GetBombGridCount(); j++)
                        {
                            m_gameManager.GridManager.StartProcessBombAt(m_bombSpriteList[i].GetBombGridIndexAt(j));
                        }
                        m_bombSpriteList[i].Destroy();
                        m_bombSpriteList[i] = null;
                    }
                }
                else
                {
                    doneCount += 1;
                }
            }

            //--Check if all the bombed girds are finished.
            bool bAllGridsBombed = true;
            // Any recorded cell not yet in BOMBED keeps the drop unfinished, even after all
            // sprites are gone.
            for (int i = 0; i < m_bombGridList.Count; i++)
            {
                XGridInfo gridInfo = m_gameManager.GridManager.GetGridInfoAt(m_bombGridList[i]);
                if (gridInfo.State != XGridInfo.STATE.BOMBED)
                {
                    bAllGridsBombed = false;
                }
            }

            // Example: two SCATTER sprites finishing on the same frame leave doneCount at 0 that
            // frame. The next frame counts 2 of 2, and Finished turns true only if all their cells
            // are BOMBED by then.
            if (doneCount == m_bombSpriteList.Count)
            {
                if (bAllGridsBombed)
                {
                    m_bFinished = true;
                }
            }
        }
    }

    //===================================================================================================================
    bool IsMultiBomb(XBOMB_TYPE bombType)
    {
        // Only LINE and SCATTER split into one sprite per cell.
        return (bombType == XBOMB_TYPE.LINE) || (bombType == XBOMB_TYPE.SCATTER);
    }
}
