/*
 * Represents an enumeration as a ScriptableObject asset whose values array maps each index to a
 * name. Lookups go both ways between names and indices. A static Instance finds an asset of type
 * T, first among objects already loaded and then under a Resources folder named Enums.
 */
using System;
using UnityEngine;

namespace ElvaLia{
	public class ScriptableEnum<T> : ScriptableObject where T:ScriptableObject
	{
		public string[] values;

		protected static T _instance;

		/// <summary>
		/// Returns the index of the first exact, case-sensitive match, or -1 for a null or empty
		/// name or no match.
		/// </summary>
		public virtual int GetEnumFromString(string enumValue)
		{
			int result = -1;

			if(!string.IsNullOrEmpty(enumValue) && values!=null)
			{
				for(int i=0, len = values.Length; i<len;++i)
				{
					string val = values[i];
					if(!string.IsNullOrEmpty(val) && enumValue.Equals(val))
					{
						result=i;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null for negative or out-of-range indices. Example: with values ["A", "B"], 1
		/// gives "B" and 2 gives null.
		/// </summary>
		public virtual string GetStringFromEnum(int enumValue)
		{
			string result=null;

			if(values!=null && enumValue>=0)
			{
                int maxValue = values.Length;
                if(enumValue<maxValue)
                {
                    result = values[enumValue];
                }

            }

			return result;
		}

        /// <summary>
        /// Cached in a static field per closed type T; a search that finds nothing leaves it null,
        /// so the next call searches again.
        /// </summary>
        public static T Instance
        {
            get
            {
                if(_instance == null)
                {
                    T[] loadedInstance = Resources.FindObjectsOfTypeAll<T>();
                    if(loadedInstance!=null && loadedInstance.Length > 0)
                    {
                        _instance = loadedInstance[0];
                    }
                    else
                    {
                        loadedInstance = Resources.LoadAll<T>("Enums");
                        if (loadedInstance != null && loadedInstance.Length > 0)
                        {
                            _instance = loadedInstance[0];
                        }
                    }
                }
                return _instance;
            }   
        }

        /// <summary>
        /// Returns the asset's own array, so changes to it change the enum's values.
        /// </summary>
        public virtual string[] GetValuesArray()
        {
            return values;
        }
        /// <summary>
        /// Builds [0, 1, ..., n-1] for n values, one index per name.
        /// </summary>
        public virtual int[] GetIntArray()
        {
            int[] result = null;
            if(values!=null)
            {
                int maxValue = values.Length;
                result = new int[maxValue];
                for(int i=0; i<maxValue; ++i)
                {
                    result[i] = i;
                }
            }
            
            return result;
        }

	}
}
