/*
 * Adds omnitrix data to the player data and handles it in JSON. Deserializing builds the base
 * fields first and then reads the omnitrix object, from a nested "player" object when there is
 * one. Serializing takes the base JSON text, strips its outer braces, appends the omnitrix entry
 * and wraps the result in braces again.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
    public class Ben10PlayerData : PlayerData
    {
        /// <summary>
        /// JSON tag del objeto omnitrix
        /// </summary>
        protected const string TAG_OMNITRIX = "omnitrix";

        public PlayerOmnitrixData Omnitrix;

        /// <summary>
        /// Ben10PlayerData customized deserialize
        /// </summary>
        public override PlayerData Deserialize(Dictionary<string, object> objectDict)
        {
            // A new instance is filled from the base result, so the base fields are copied
            // whatever type base.Deserialize returns.
            Ben10PlayerData playerData = new Ben10PlayerData();

            // deserialize original player props
            PlayerData basePlayerData = base.Deserialize(objectDict);

            if (basePlayerData != null)
            {
                playerData.Id = basePlayerData.Id;
                playerData.Name        = basePlayerData.Name;
                playerData.ShortName   = basePlayerData.ShortName;
                playerData.SoftCoins   = basePlayerData.SoftCoins;
                playerData.HardCoins   = basePlayerData.HardCoins;
                playerData.Boosters    = basePlayerData.Boosters;
                playerData.Achievements= basePlayerData.Achievements;
                playerData.Characters  = basePlayerData.Characters;
                playerData.Inventory   = basePlayerData.Inventory;
                playerData.Levels      = basePlayerData.Levels;
                playerData.Lives       = basePlayerData.Lives;
                playerData.Team        = basePlayerData.Team;

            }

            // get omnitrix data info
            if(objectDict.ContainsKey("player"))
            {
                // The "as" cast gives null if the "player" value is not a dictionary, and that
                // null is what reaches the omnitrix read.
                objectDict = objectDict["player"] as Dictionary<string, object>;
            }
            // A new PlayerOmnitrixData is passed as the last argument of the read.
            playerData.Omnitrix = JsonUtils.DeserializeSerializableParam<PlayerOmnitrixData>(TAG_OMNITRIX, objectDict, new PlayerOmnitrixData());

            return playerData;
        }

        /// <summary>
        /// Ben10PlayerData customized serialize
        /// </summary>
        public override string Serialize(PlayerData objectToSerialize)
        {
            string serialized = base.Serialize(objectToSerialize);

            // Data of any other type is returned with the base serialization unchanged.
            if (objectToSerialize is Ben10PlayerData)
            {
                Ben10PlayerData playerData = (Ben10PlayerData)objectToSerialize;

                string levelWithItems = string.Empty;
                if (serialized.Length > 0)
                {

                    // levelWithItems is filled only when the base text ends with "}", so base
                    // output in any other shape is not carried into the result.
                    if (serialized.LastIndexOf("}").Equals(serialized.Length - 1))
                    {
                        levelWithItems = serialized.Remove(serialized.Length - 1, 1);
                    }

                    if (levelWithItems.Length > 0 && levelWithItems.Substring(0, 1).Equals("{"))
                    {
                        levelWithItems = levelWithItems.Remove(0, 1);
                    }
                }

                // group TAG_OMNITRIX
                if (playerData.Omnitrix != null)
                {
                    // For a base text {"id":1} the inner part "id":1 gets a comma and then the
                    // omnitrix entry, giving {"id":1,"omnitrix":...} once the braces are added
                    // back.
                    levelWithItems += ',';
                    levelWithItems += JsonUtils.SerializeSerializableParam<PlayerOmnitrixData>(TAG_OMNITRIX, playerData.Omnitrix);
                }

                if(levelWithItems.Length > 0)
                {
                    // A trailing comma, such as one left when the appended entry is empty, is
                    // removed before the braces are added back.
                    if (levelWithItems.LastIndexOf(",").Equals(levelWithItems.Length - 1))
                    {
                        levelWithItems = levelWithItems.Remove(levelWithItems.Length - 1, 1);
                    }
                }

                serialized = '{' + levelWithItems + '}';
            }

            return serialized;
        }

        /// <summary>
        /// Adds nothing to the base check.
        /// </summary>
        public override bool Validate(string levelId = "")
        {
            return base.Validate(levelId);
        }
    }
}
