/*
 * On any collision with a game object, hurts every enemy the player's detector reports inside a
 * cube around the projectile, then damages a destructible box if one was hit directly, and finally
 * destroys the projectile. The area query goes through a detector component found in the player's
 * hierarchy, so the game manager's player must be set.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix
{
	public class AreaCharacterProjectile : CharacterProjectile 
	{
        /// <summary>
        /// Half the side of the query cube: a radius of 10 gives a 20 by 20 by 20 box centred on
        /// the projectile.
        /// </summary>
        public float AreaRadius = 10f;

        protected override void CollisionActions(Collision collision)
        {
            if( collision != null && collision.gameObject != null)
            {
                List<EnemyController> _enemies = GetEnemiesInArea();
                
                if (_enemies != null && _enemies.Count > 0)
                {
                    foreach(EnemyController enemyController in _enemies)
                    {
                        if (enemyController != null)
                        {
                            enemyController.ShootCollided();
                        }
                    }
                }

                Ben10DestructibleBoxController box = collision.gameObject.GetComponent<Ben10DestructibleBoxController>();
                if (box != null)
                {
                    box.GetHurt(1, true);
                }

                DestroySelf();
            }
        }

        /// <summary>
        /// Returns null when no detector is found under the player, and CollisionActions treats
        /// that as no enemies.
        /// </summary>
        protected virtual List<EnemyController> GetEnemiesInArea()
        {
            List<EnemyController> _enemies = null;
            
            PlayerController _player = Singleton<GameManager>.Instance.PlayerManager.PlayerController;
            Ben10EnemyDetector _enemiesDetector = GameObjectUtils.GetComponentInHierarchy<Ben10EnemyDetector>(_player.gameObject, true, true);
            if (_enemiesDetector != null)
            {
                _enemies = _enemiesDetector.EnemiesInArea<EnemyController>(new Vector3(AreaRadius * 2, AreaRadius * 2, AreaRadius * 2), transform.position, "Enemy");
            }

            return _enemies;
        }
    }
}
