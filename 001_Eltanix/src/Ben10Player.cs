/*
 * Extends the base player so the omnitrix state is carried along with the rest of the player data
 * when it is loaded and saved. Loading defers to the base first, and saving copies the base result
 * field by field into the subclass data type.
 */
using UnityEngine;
using ElvaLia;
namespace Eltanix
{
    public class Ben10Player: Player
    {
        public PlayerOmnitrix Omnitrix;

        public override void FromData(PlayerData data)
        {
            base.FromData(data);
            // Data of the base type, or a missing Omnitrix component, leaves the omnitrix
            // untouched while the base fields still load.
            if (data != null && data is Ben10PlayerData && Omnitrix != null)
            {
                Omnitrix.FromData(((Ben10PlayerData)data).Omnitrix);
            }
        }

        public override PlayerData ToData()
        {
            // The subclass instance comes from CreateDataInstance, so the cast holds unless a
            // further subclass overrides that method with another type.
            Ben10PlayerData ben10Data = (Ben10PlayerData)CreateDataInstance();
            PlayerData data = base.ToData();
            ben10Data.Id = data.Id;
            ben10Data.Name = data.Name;
            ben10Data.ShortName = data.ShortName;
            ben10Data.SoftCoins = data.SoftCoins;
            ben10Data.HardCoins = data.HardCoins;
            ben10Data.Lives = data.Lives;
            ben10Data.Team = data.Team;
            ben10Data.Characters = data.Characters;
            ben10Data.Achievements = data.Achievements;
            ben10Data.Inventory = data.Inventory;
            ben10Data.Boosters = data.Boosters;
            ben10Data.Levels = data.Levels;
            // A null Omnitrix is tolerated here as in FromData, and leaves the data without one.
            ben10Data.Omnitrix = Omnitrix != null ? Omnitrix.ToData() : null;
            return ben10Data;
        }

        public override PlayerData CreateDataInstance()
        {
            return new Ben10PlayerData();
        }

    }
}
