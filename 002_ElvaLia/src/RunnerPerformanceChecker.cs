/*
 * Declares a PerformanceChecker subclass in this namespace that adds no members.
 */
using UnityEngine;
using ElmeNex;

namespace ElvaLia
{
	public class RunnerPerformanceChecker : PerformanceChecker
	{
		
	}
}
