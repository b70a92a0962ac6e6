/*
 * Moves data between scene components and their plain data objects. SerializeList turns components
 * into data through ToData. DeserializeList writes data back into a component list, reusing
 * existing components by position and creating new GameObjects under a parent for the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace ElvaLia
{
    public class SerializableUtils : MonoBehaviour
    {

        /// <summary>
        /// Null components are skipped; the result is a new list, empty for a null or empty input.
        /// </summary>
        public static List<T> SerializeList<T, K>(List<K> listToSerialize) where T : ISerializableObject<T> where K : Component, ISerializableComponent<T>
        {
            List<T> result = new List<T>();

            if (listToSerialize != null && listToSerialize.Count > 0)
            {
                foreach (K item in listToSerialize)
                {
                    if (item != null)
                    {
                        T obj = item.ToData();
                        result.Add(obj);
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Example: with two existing components and three data items, the first two receive
        /// FromData and a third GameObject named elementName plus 2 is created and appended. Null
        /// slots get new components, and components beyond the data count stay in place. A
        /// non-empty dataList needs a non-null elementsList; a null or empty dataList returns a new
        /// empty list and leaves the passed list untouched.
        /// </summary>
        public static List<T> DeserializeList<T, K>(List<K> dataList, List<T> elementsList, Transform parent, string elementName = "")
            where T : Component, ISerializableComponent<K>
            where K : ISerializableObject<K>
        {
            if (dataList != null && dataList.Count > 0)
            {
                
                int elementsListCount = elementsList.Count;
                
                int dataCount = dataList.Count;


                for (int i = 0, len = dataCount; i < len; ++i)
                {
                    K obj = dataList[i];
                    
                    if (i < elementsListCount)
                    {
                        if (elementsList[i] != null)
                        {
                            elementsList[i].FromData(obj);
                        }
                        else
                        {
                            T element = InstantiateElement<T, K>(obj, parent, elementName + i);
                            elementsList[i] = element;
                        }
                    }
                    else
                    {
                        T element = InstantiateElement<T, K>(obj, parent, elementName + i);
                        if (element != null)
                        {
                            elementsList.Add(element);
                        }
                    }

                }

            }
            else
            {
                elementsList = new List<T>();
            }

            return elementsList;
        }

        /// <summary>
        /// Creates a GameObject under parent, adds a T and loads the data into it; null data
        /// returns null, which DeserializeList stores in a null slot or leaves out when appending.
        /// </summary>
        protected static T InstantiateElement<T, K>(K data, Transform parent, string elementName = "Instantiated Element")
            where T : Component, ISerializableComponent<K>
            where K : ISerializableObject<K>
        {
            T element = null;
            if (data != null)
            {
                GameObject newObject = new GameObject();
                newObject.transform.parent = parent;
                newObject.name = elementName;
                element = newObject.AddComponent<T>();
                element.FromData(data);
            }
            return element;
        }

    }
}
