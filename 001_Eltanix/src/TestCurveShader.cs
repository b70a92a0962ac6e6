/*
 * Debug component that, when M is pressed, pushes the inspector values XFactor, YFactor and
 * Distance into the "_X_factor", "_Y_factor" and "_VectorDist" properties of every Material found
 * in Resources.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------------------
//---------------------------------------------------------
// If you just want to test the sphere/curve shader, don't
// use thid script.
//---------------------------------------------------------
//---------------------------------------------------------
public class TestCurveShader : MonoBehaviour
{
    public float XFactor;
    public float YFactor;
    public float Distance;

    protected List<Material> MaterialList;

    public void OnEnable()
    {
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            // Materials are gathered once and cached; if none are found the list stays null and
            // the search repeats on the next press.
            if (MaterialList == null || MaterialList.Count == 0)
            {
                // An empty path makes LoadAll search the whole of every Resources folder.
                Material[] materials = Resources.LoadAll<Material>(string.Empty);
                if (materials != null && materials.Length > 0)
                {
                    MaterialList = new List<Material>();
                    MaterialList.AddRange(materials);
                }
            }

            if (MaterialList != null && MaterialList.Count > 0)
            {
                foreach (var mat in MaterialList)
                {
                    mat.SetFloat("_X_factor", XFactor);
                    mat.SetFloat("_Y_factor", YFactor);
                    mat.SetFloat("_VectorDist", Distance);
                }
            }
        }
    }
}
