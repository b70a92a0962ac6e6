/*
 * Places a shadow renderer on the highest suitable surface below the object each frame. Update
 * casts a 20 unit ray downward, keeps the highest hit whose module object ignores default or top
 * collisions, and moves the renderer to that point plus Offset. ShowShadow is called from Awake,
 * OnEnable and OnDisable, and it controls both the renderer and whether Update does any work.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
    public class Ben10ShadowController: MonoBehaviour
    {

        public Renderer ShadowRenderer;
        /// <summary>
        /// Added to the ground point: with the object at (10, 5, 3) and ground at a height of 2,
        /// the shadow is placed at (11.5, 2.05, 4.5).
        /// </summary>
        public Vector3 Offset = new Vector3(1.5f, 0.05f, 1.5f);
		/// <summary>
		/// float.MinValue marks that no suitable surface has been found yet this frame.
		/// </summary>
		protected float TargetY = float.MinValue;

		public bool IsShowed { get; protected set; }

		protected virtual void Awake()
        {
            ShowShadow(true);
        }
        protected virtual void OnEnable()
        {
            ShowShadow(true);
        }
        protected virtual void OnDisable()
        {
            ShowShadow(false);
        }

        protected virtual void Update()
        {
            if(IsShowed)
            {
                RaycastHit[] hitAll = Physics.RaycastAll(this.transform.position, Vector3.down, 20F);
                if(hitAll != null)
                {
                    TargetY = float.MinValue;
                    for(int i = 0, iMax = hitAll.Length; i < iMax; i++)
                    {
                        RaycastHit hit = hitAll[i];
                        if(hit.collider != null)
                        {
                            ModuleObject moduleObject = ElvaLia.GameObjectUtils.GetComponentInHierarchy<ModuleObject>(hit.collider.gameObject, true, true);
                            if (moduleObject != null && moduleObject.CollisionConfig != null)
                            {

								if (moduleObject.CollisionConfig.DefaultCollisionAction == ElvaLia.CollisionAction.Ignore || moduleObject.CollisionConfig.TopCollisionAction == ElvaLia.CollisionAction.Ignore)
								{
									// A module with a negative MinHeight uses its own transform
									// height instead of the ray's hit point.
									float hitY = moduleObject.Config.MinHeight >= 0 ? hit.point.y : moduleObject.transform.position.y;
									// Keeps the highest hit; TargetY is reset each frame,
									// so the shadow follows lower ground too.
									if (TargetY < hitY)
									{
										TargetY = hitY;
									}
								}
                            }
                        }
                    }

					// With no hit found this frame, drops the shadow to -10000 so that it sits out of
					// view.
					if (TargetY == float.MinValue)
					{
						TargetY = -10000f;
					}

					if (TargetY > float.MinValue)
					{
						ShadowRenderer.transform.position = new Vector3(this.transform.position.x, TargetY, this.transform.position.z) + Offset;
					}
                }
            }
        }

        /// <summary>
        /// IsShowed changes only when a renderer is assigned, so without one Update never runs its
        /// raycast.
        /// </summary>
        public virtual void ShowShadow(bool show)
        {
            if(ShadowRenderer != null)
            {
                ShadowRenderer.enabled = show;
                IsShowed = show;
            }

		}
    }
}
