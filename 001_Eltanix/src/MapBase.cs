/*
 * One node on the level map, tied to a level by LevelId. Init pulls the level and the player's
 * saved data for it, sets up the stars controller and finds or adds a MapBaseState. It fills that
 * state from the lock check and saved stars, then shows it through the base sprite, the Button and
 * the road points. Selecting a base makes its level current, opens the level info pop-up and
 * raises OnMapBaseSelected. Bases compare by LevelId so Map can sort them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;

namespace Eltanix
{
    public class MapBase : MonoBehaviour, IComparable
    {
        public string LevelId;
        public Transform BaseNumber;
        public Transform MapPlayerIndicatorPivot;
        public Image BaseImage;
        public Sprite ImageOn;
        public Sprite ImageOff;
        protected UILevelStarsController LevelStarsController;
        public List<MapRoadPoint> RoadPoints;

        public List<MapBase> PreviousBases;
        public List<MapBase> NextBases;

        public MapBaseState State;
        
        protected Map ParentMap;

        protected LevelData Level;
        protected PlayerLevelData PlayerLevelData;
        /// <summary>
        /// Static, so one handler hears selections from every base, and handlers stay attached
        /// until they are removed.
        /// </summary>
        public static event Action<MapBase> OnMapBaseSelected;
        
        public virtual void Init(bool forceInit = false)
        {
            Level = GameManager.Instance.LevelManager.GetLevel(LevelId);
            PlayerLevelData = GameManager.Instance.LevelManager.GetLevelPlayerData(LevelId);

            LoadStars();

            if (RoadPoints == null)
            {
                RoadPoints = new List<MapRoadPoint>();
            }

            if (PreviousBases == null)
            {
                PreviousBases = new List<MapBase>();
            }

            if (NextBases == null)
            {
                NextBases = new List<MapBase>();
            }

            // A state component already in this object's hierarchy is reused; otherwise one is
            // added to this GameObject.
            if (State == null)
            {
                State = GameObjectUtils.GetComponentInHierarchy<MapBaseState>(gameObject, true, false);
                if (State == null)
                {
                    State = gameObject.AddComponent<MapBaseState>();
                }
            }

            LoadState();
            ShowState();
        }

        /// <summary>
        /// Orders by LevelId using string comparison; a base with an empty id sorts before one that
        /// has an id, and a null or non-MapBase argument puts this base after it.
        /// </summary>
        public int CompareTo(object other)
        {
            int compareResult = 0;
            
            if (other != null && other is MapBase)
            {
                MapBase otherMapBase = (MapBase)other;

                if (!String.IsNullOrEmpty(otherMapBase.LevelId))
                {
                    if (!String.IsNullOrEmpty(LevelId))
                    {
                        compareResult = LevelId.CompareTo(otherMapBase.LevelId);
                    }
                    else 
                    {
                        compareResult = -1;
                    }
                }
                else
                {
                    compareResult = 1;
                }
            }
            else
            {
                compareResult = 1; // If it cannot is compared to this mapbase, lets the other be the first mapbase.
            }

            return compareResult;
        }

        public void SetParentMap(Map parentMap)
        {
            ParentMap = parentMap;
        }

        protected void LoadStars()
        {
            if (LevelStarsController == null)
            {
                LevelStarsController = GetComponent<UILevelStarsController>();
            }

            if (LevelStarsController != null)
            {
                LevelStarsController.LevelId = LevelId;
                LevelStarsController.Init(true);
            }
        }

        protected void LoadState()
        {
            if (State != null)
            {
                bool isLocked = false;
                // The lock check runs only when level data was found, so a LevelId with no level
                // data is never marked locked here.
                if (Level != null && Ben10GameManager.Instance.Ben10LevelManager.IsLevelLocked(LevelId))
                {
                    State.IsLocked = true;
                    isLocked = true;
                }

                // Saved stars are shown only for unlocked levels; a level counts as completed once
                // it has at least one star, so zero stars shows as playable but not completed.
                if (PlayerLevelData != null && !isLocked)
                {
                    State.Stars = PlayerLevelData.Stars;
                    State.IsCompleted = State.Stars > 0;
                }
                else
                {
                    State.Stars = 0;
                    State.IsCompleted = false;
                }
            }  
        }

        public void Select()
        {
            Ben10GameManager.Instance.SetCurrentLevel(LevelId);
            // The level is made current before the LevelInfo pop-up opens and before listeners
            // hear of the selection.
            Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.LevelInfo, true);
            if (OnMapBaseSelected != null)
            {
                OnMapBaseSelected(this);
            }
        }

        public void ShowState()
        {
            if (State != null)
            {
                // Completed takes precedence over locked, and a base that is neither looks like a
                // completed one; the Button is toggled only when BaseImage is assigned.
                if (State.IsCompleted)
                {
                    if (BaseImage != null)
                    {
                        BaseImage.overrideSprite = ImageOn;
                        GetComponent<Button>().enabled = true;
                    }
                }
                else if (State.IsLocked)
                {
                    if (BaseImage != null)
                    {
                        BaseImage.overrideSprite = ImageOff;
                        GetComponent<Button>().enabled = false;
                    }
                }
                else
                {
                    if (BaseImage != null)
                    {
                        BaseImage.overrideSprite = ImageOn;
                        GetComponent<Button>().enabled = true;
                    }
                }
            }
            // Road points receive the state whichever sprite branch ran, and are skipped when
            // State is null.
            ShowRoadPoints(State);
        }

        public void ShowPlayerIndicator(MapPlayerIndicator playerIndicator)
        {
            playerIndicator.SetNewTargetBase(this);
        }

        protected void ShowRoadPoints(MapBaseState state)
        {
            if (state != null && RoadPoints != null && RoadPoints.Count > 0)
            {
                foreach (MapRoadPoint mapRoad in RoadPoints)
                {
                    if (mapRoad != null)
                    {
                        mapRoad.SetState(state);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the level number object and does nothing if BaseNumber is unassigned.
        /// </summary>
        public void ShowNumber(bool show)
        {
            if (BaseNumber != null)
            {
                BaseNumber.gameObject.SetActive(show);
            }
        }
    }
}
