/*
 * A plain serializable record for one store entry, together with its JSON round trip. Each field
 * maps to a fixed key in the tag constants. Deserialize(string) parses text with MiniJSON and
 * passes the object to the dictionary overload, which unwraps an optional "storeitemdata" wrapper
 * and reads every field through JsonUtils with a fallback value. Serialize joins one JsonUtils
 * fragment per field in a fixed order and wraps them in braces. IsInApp and UseHardCoins decide
 * how StoreManager charges for the item.
 */
using System.Collections.Generic;
using MiniJSON;

namespace ElvaLia
{
    [System.Serializable]
    public class StoreItemData : ISerializableObject<StoreItemData>
    {

        #region VARIABLES

        /// <summary>
        /// Wrapper key that Deserialize unwraps when a caller passes the item nested under it.
        /// </summary>
        protected const string TAG_THIS = "storeitemdata";

        /// <summary>
        /// These tag values are the keys in stored and serialized JSON. Changing one makes earlier
        /// data read back with that field's fallback value.
        /// </summary>
        protected const string TAG_ID = "id";

        protected const string TAG_GID = "gid";

        protected const string TAG_PRIZE = "prize";

		protected const string TAG_PRICE_STRING = "price_string";

		protected const string TAG_HARD_PRIZE = "hard_prize";

        protected const string TAG_AMOUNT = "amount";

        protected const string TAG_TYPE = "type";

        protected const string TAG_OWNED = "owned";

        protected const string TAG_ANDROIDID = "androidid";

        protected const string TAG_IOSID = "iosid";
        
        protected const string TAG_NAME = "name";

        protected const string TAG_DESCRIPTION = "description";

        protected const string TAG_IMAGE = "image";

		protected const string TAG_MODEL = "model";

        protected const string TAG_CONTENT = "content";

        public string Id;

        public string GameItemId;

        /// <summary>
        /// Soft-coin price, stored under the "prize" key.
        /// </summary>
        public float Price;

        public float HardPrice;

        public string PriceString;

        public int Amount;

        /// <summary>
        /// Holds a StoreItemType value as an int. StoreManager.ApplyBuyItem switches on it, and a
        /// value it does not list grants nothing.
        /// </summary>
        [EnumType(typeof(StoreItemType))]
        public int Type;

        public bool Owned;

        public string Name;

        public string Description;

        public string ImagePath;

        public string ModelPath;

        /// <summary>
        /// Ids of other store items, which StoreManager reads for groups and packs.
        /// </summary>
        public List<string> Content;

        public string ShopIdAndroid;

        public string ShopIdIOS;
        #endregion

        /// <summary>
        /// GameItemId is the one field not set here, so it stays null until assigned.
        /// </summary>
        public StoreItemData()
        {
            Id = string.Empty;
            Price = 0f;
            HardPrice = 0f;
            Amount = 1;
            Type = 0;
            Owned = false;
            Name = string.Empty;
            Description = string.Empty;
            ImagePath = string.Empty;
			ModelPath = string.Empty;
			Content = new List<string>();
            ShopIdIOS = string.Empty;
            ShopIdAndroid = string.Empty;
            PriceString = string.Empty;
        }


        #region SERIALIZEOBJECT

        /// <summary>
        /// Returns null for null or empty text, and whenever the parsed value is not a non-empty
        /// JSON object.
        /// </summary>
        public virtual StoreItemData Deserialize(string serializedObject)
        {
            StoreItemData returnValue = null;

            if (!string.IsNullOrEmpty(serializedObject))
            {
                Dictionary<string, object> objectDict = Json.Deserialize(serializedObject) as Dictionary<string, object>;
                returnValue = Deserialize(objectDict);
            }

            return returnValue;
        }

        public virtual StoreItemData Deserialize(Dictionary<string, object> objectDict)
        {
            StoreItemData returnValue = null;

            // A null or empty dictionary returns null. Any other dictionary yields an item, with
            // missing keys taking the fallbacks given below.
            if (objectDict != null && objectDict.Count > 0)
            {
                // If section has been sent, extract
                if (objectDict.ContainsKey(TAG_THIS))
                {
                    objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
                }

                returnValue = new StoreItemData();

                // Optional tags
                returnValue.GameItemId = JsonUtils.DeserializeStringParam(TAG_GID, objectDict, string.Empty);
                returnValue.Id = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);
                returnValue.Price = JsonUtils.DeserializeFloatParam(TAG_PRIZE, objectDict, 0);
                returnValue.HardPrice = JsonUtils.DeserializeFloatParam(TAG_HARD_PRIZE, objectDict, 0);
                // Falls back to 0, unlike the constructor's 1. An entry without "amount" therefore
                // grants nothing when bought as coins or lives.
                returnValue.Amount = JsonUtils.DeserializeIntParam(TAG_AMOUNT, objectDict, 0);
                returnValue.Type = JsonUtils.DeserializeIntParam(TAG_TYPE, objectDict, 0);
                returnValue.Owned = JsonUtils.DeserializeBoolParam(TAG_OWNED, objectDict, false);
                returnValue.Name = JsonUtils.DeserializeStringParam(TAG_NAME, objectDict, string.Empty);
                returnValue.Description = JsonUtils.DeserializeStringParam(TAG_DESCRIPTION, objectDict, string.Empty);
                returnValue.ImagePath = JsonUtils.DeserializeStringParam(TAG_IMAGE, objectDict, string.Empty);
				returnValue.ModelPath = JsonUtils.DeserializeStringParam(TAG_MODEL, objectDict, string.Empty);
				// The fallback passed here is null rather than the empty list the constructor
				// creates.
				returnValue.Content = JsonUtils.DeserializeStringListParam(TAG_CONTENT, objectDict, null);
                returnValue.ShopIdAndroid = JsonUtils.DeserializeStringParam(TAG_ANDROIDID, objectDict, string.Empty);
                returnValue.ShopIdIOS = JsonUtils.DeserializeStringParam(TAG_IOSID, objectDict, string.Empty);
                returnValue.PriceString = JsonUtils.DeserializeStringParam(TAG_PRICE_STRING, objectDict, string.Empty);
            }

            return returnValue;
        }

        public virtual string Serialize()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Fields are written with the same keys Deserialize reads. A null argument returns null.
        /// </summary>
        public virtual string Serialize(StoreItemData objectToSerialize)
        {
            string returnValue = null;

            if (objectToSerialize != null)
            {
                string strReturn = string.Empty;

                // Optional tags
                strReturn += JsonUtils.SerializeStringParam(TAG_ID, objectToSerialize.Id, true);
                strReturn += JsonUtils.SerializeStringParam(TAG_GID, objectToSerialize.GameItemId, true);
                strReturn += JsonUtils.SerializeFloatParam(TAG_PRIZE, objectToSerialize.Price, true);
                strReturn += JsonUtils.SerializeFloatParam(TAG_HARD_PRIZE, objectToSerialize.HardPrice, true);
                strReturn += JsonUtils.SerializeIntParam(TAG_AMOUNT, objectToSerialize.Amount, true);
                strReturn += JsonUtils.SerializeIntParam(TAG_TYPE, objectToSerialize.Type, true);
                strReturn += JsonUtils.SerializeBoolParam(TAG_OWNED, objectToSerialize.Owned, true);
                strReturn += JsonUtils.SerializeStringParam(TAG_NAME, objectToSerialize.Name, true);
                strReturn += JsonUtils.SerializeStringParam(TAG_DESCRIPTION, objectToSerialize.Description, true);
                strReturn += JsonUtils.SerializeStringParam(TAG_IMAGE, objectToSerialize.ImagePath, true);
				strReturn += JsonUtils.SerializeStringParam(TAG_MODEL, objectToSerialize.ModelPath, true);
				strReturn += JsonUtils.SerializeStringListParam(TAG_CONTENT, objectToSerialize.Content, true);
                strReturn += JsonUtils.SerializeStringParam(TAG_ANDROIDID, objectToSerialize.ShopIdAndroid, true);
                strReturn += JsonUtils.SerializeStringParam(TAG_IOSID, objectToSerialize.ShopIdIOS, true);
                strReturn += JsonUtils.SerializeStringParam(TAG_PRICE_STRING, objectToSerialize.PriceString, true);

                if (strReturn.Length > 0)
                {
                    // If the last fragment ends in a comma, that comma is removed before the
                    // closing brace is added.
                    if (strReturn.LastIndexOf(",").Equals(strReturn.Length - 1))
                    {
                        strReturn = strReturn.Remove(strReturn.Length - 1, 1);
                    }
                }

                returnValue = "{" + strReturn + "}";
            }

            return returnValue;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Always returns true; the key argument is not read.
        /// </summary>
        public bool Validate(string key = "")
        {
            bool returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Same rule as StoreItem.IsInApp: an item counts as in-app when it has an iOS or an
        /// Android shop id.
        /// </summary>
        public bool IsInApp()
        {
            if (string.IsNullOrEmpty(ShopIdIOS) &&
                string.IsNullOrEmpty(ShopIdAndroid))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// StoreManager.RemoveCoinsFromTotal relies on this. It is true only for items that are not
        /// in-app, have no positive soft price and have a positive hard price, such as Price 0 and
        /// HardPrice 20. In every other case soft coins are charged.
        /// </summary>
        public bool UseHardCoins()
        {
            // If it's in app, the player won't buy with coins
            // Otherwise, the player will need to buy with hard coins
            return !IsInApp() && Price <= 0 && HardPrice > 0;
        }

        #endregion
    }
}
