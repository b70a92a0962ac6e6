/*
 * Subclasses the shared controller config without adding or overriding anything.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
  public class Ben10ControllerConfig : ControllerConfig
  {
  }
}
