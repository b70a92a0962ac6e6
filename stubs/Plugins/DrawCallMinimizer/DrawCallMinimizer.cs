// Stand-in for the Draw Call Minimizer plugin: there is no renderer here, so it merges no meshes and atlases no textures; it only carries its settings.
using UnityEngine;

namespace DCM
{
	/// <summary>
	/// Would merge the meshes under its GameObject once enabled. Module enables it on its object containers.
	/// </summary>
	public class DrawCallMinimizer : MonoBehaviour
	{
		/// <summary>
		/// Merge meshes without building a texture atlas.
		/// </summary>
		public bool skipTextureAtlasing;
	}
}
