/*
 * Module subclass for Eltanix that adds nothing to its base.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10Module : Module
    {
    }
}
