/*
 * Game-specific draw-call minimizer that only forwards construction to its base class.
 */
namespace Eltanix
{
	using UnityEngine;
	using DCM;


	/// <summary>
	/// Optimizator manager.
	/// </summary>
	public class Ben10DrawCallMinimizer : DrawCallMinimizer
	{
	    #region Constructors

	    public Ben10DrawCallMinimizer() : base()
	    {
	    }

	    #endregion

	}
}
