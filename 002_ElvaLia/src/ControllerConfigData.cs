/*
 * Data object for a character controller's settings (jump, fall, movement, roll, wall-run, attack,
 * skill and collision values), plus short JSON keys declared for them. Deserialize builds an
 * instance from JSON text or from an already parsed dictionary and can unwrap a
 * "controllerconfigdata" object, but it reads only the controller id. Every other setting keeps
 * its C# default. Serialize follows the same brace and trailing-comma pattern as the other data
 * classes, but it appends no fields, so any non-null instance becomes "{}". Validate accepts every
 * instance.
 */
using System;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Controller Data.
	/// </summary>
	public class ControllerConfigData: ISerializableObject<ControllerConfigData>
	{		
		public const string JSON_SECTION_TAG = "characterdata"; /**< JSON_SECTION_TAG */

		/// <summary>
		/// The only field Deserialize fills, taken from the "id" key.
		/// </summary>
		public string ControllerId; /**< Controller ID */		

		/// <summary>
		/// Jump and fall settings. No constructor sets them, so a new or deserialized instance
		/// holds false and 0 here.
		/// </summary>
		public bool CanJump; 
		public bool CanDoubleJump; 
		public bool CanFly; 		
		public float JumpHeight; 
		public float JumpVelocity; 
		public float JumpTime; 				
		public float DoubleJumpMultiplier; 	
		public float JumpAfterAboveAttackMultiplier; 
		public float FallVelocity; 
		public float FastFallVelocity; 
		public float FallHeight; 			
		public float DropVelocity; 				
		/// <summary>
		/// Ground movement settings. Like every setting field in this class, they are not written
		/// by Serialize.
		/// </summary>
		public bool CanMove; 
		public float ZVelocity; 
		public float MaxVelocity;
		public float Acceleration; 
		public float MoveSpeed; 
		public float RunSpeed; 			
		/// <summary>
		/// Roll and wall-run settings, also left at false and 0 after Deserialize.
		/// </summary>
		public bool CanRoll; 
		public float RollDistance;	
		public bool CanWallRun; 
		public bool InfiniteWallRun;
		public float WallRunDistance; 		
		public float WallRunHeight; 	
		public float JumpSpeed; 
		/// <summary>
		/// Attack flags and roll-attack values, left at false and 0 after Deserialize.
		/// </summary>
		public bool AvoidAttack; 	
		public bool MoveAttack; 	
		public bool JumpAttack; 	
		public bool RollAttack; 	
		public float RollAttackSpeed; 	
		public float RollAttackDistance; 		
		public bool DropAttack; 
		public bool CanDoSkill; 		
		public bool IsSkillAvailable; 		
		/// <summary>
		/// Defaults to null, not an empty string, because nothing in this class assigns it.
		/// </summary>
		public string ProjectilePath; 		
		public bool CanThrowObjects; 
		public float AttackSpeed; 	
		public bool AffectedByEnemies; 		
		public bool AffectedByProjectiles; 		
		public bool AffectedByObstacles; 		
		public bool DestroyCollidedObject; 	
		public float DefendingTime;		

		/// <summary>
		/// Size values, which stay 0 after Deserialize.
		/// </summary>
		public float Radious; 	
		public float Height; 	

		/// <summary>
		/// When the top-level dictionary contains this key, Deserialize replaces it with the nested
		/// object and reads the id from there.
		/// </summary>
		protected const string TAG_THIS = "controllerconfigdata"; /**< TAG: controllerconfigdata */
		protected const string TAG_ID = "id"; /**< TAG: id */
		protected const string TAG_CANJUMP = "canjump";
		protected const string TAG_CANDOUBLEJUMP = "candjump";
		protected const string TAG_CANFLY = "canfly";
		protected const string TAG_JUMPHEIGHT = "jheight";
		protected const string TAG_JUMPVELOCITY = "jvalocity";
		protected const string TAG_JUMPTIME = "jtime";
		protected const string TAG_DOUBLEJUMPMUL = "configid";
		protected const string TAG_JUMPABOVE = "jabove";
		protected const string TAG_FALLVELOCITY = "fvelocity";
		protected const string TAG_FASTFALLVELOCITY = "ffvelocity";
		protected const string TAG_FALLHEIGHT = "fheight";
		protected const string TAG_DROPVELOCITY = "fdropvelocity";

		protected const string TAG_CANMOVE = "canmove";
		protected const string TAG_ZVELOCITY = "zvelocity";
		protected const string TAG_MAXVELOCITY = "maxvel";
		protected const string TAG_ACCELERATION = "acceleration";
		protected const string TAG_MOVESPEED = "movespeed";
		protected const string TAG_RUNSPEED = "runspeed";

		protected const string TAG_CANROLL = "canroll";
		protected const string TAG_ROLLDISTANCE = "rolldistance";

		protected const string TAG_CANWALLRUN = "canwrun";
		protected const string TAG_INFINITYWALLRUN = "infwrun";
		protected const string TAG_WRDISTANCE = "wrdistance";
		protected const string TAG_WRHEIGHT = "wrheight";
		protected const string TAG_WRJUMPSPEED = "wrjspeed";

		protected const string TAG_CANATTACK = "canattack"; 		 
		protected const string TAG_CANAVOID = "canavoid"; 	
		protected const string TAG_CANROLLATTACK = "canarattack"; 	
		protected const string TAG_CANJUMPATTACK = "canjattack"; 	
		protected const string TAG_CANDROPATTACL = "candattack"; 	
		protected const string TAG_ROLLATTACKSPEED = "rattspeed"; 	
		protected const string TAG_ROLLATTACKDISTANCE = "attdistance"; 	

		protected const string TAG_CANDOSKILL = "candosk";
		protected const string TAG_SKILLAVAILABLE = "skillava";
		protected const string TAG_PROJECTILEPATH = "projpath";

		protected const string TAG_ATTACKSPEED = "attackspeed"; 		
		protected const string TAG_AFFECTEDENEMIES = "affenemies"; 		
		protected const string TAG_AFFECTEDOBJ = "affobj"; 		
		protected const string TAG_AFFECTEDPROJ = "affprojectile"; 		
		protected const string TAG_DEFENCETIME = "deftime"; 		

		protected const string TAG_CCRADIO = "ccradious"; 		
		protected const string TAG_CCHEIGHT = "ccheight"; 	

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="serializedObject">Serialized object.</param>
		public virtual ControllerConfigData Deserialize(string serializedObject) {

			ControllerConfigData data = null;

			if(!string.IsNullOrEmpty(serializedObject)) {
				// The "as" cast gives null when the text is not a JSON object, and the overload
				// below then returns null.
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				data = Deserialize(objectDict);
			}

			return data;
		}

		/// <summary>
		/// Get object serialized.
		/// </summary>
		/// <returns>The serialized.</returns>
		/// <param name="objectDict">Serialized object.</param>
		public virtual ControllerConfigData Deserialize(Dictionary<string, object> objectDict) {

			ControllerConfigData data = null;

			// A null or empty dictionary yields null.
			if(objectDict != null && objectDict.Count > 0) {

				if(objectDict.ContainsKey(TAG_THIS)) {
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}

				data = new ControllerConfigData();
				// A missing id becomes an empty string.
				data.ControllerId = JsonUtils.DeserializeStringParam(TAG_ID, objectDict, string.Empty);				
			}

			return data;
		}

		/// <summary>
		/// Serialize object.
		/// </summary>
		/// <returns>The serialzied object.</returns>
		public virtual string Serialize() {		
			return Serialize(this);
		}

		/// <summary>
		/// Serialize the specified <paramref name="objectToSerialize"/>.
		/// </summary>
		/// <returns>The serialize.</returns>
		/// <param name="objectToSerialize">Object to serialize.</param>
		public virtual string Serialize(ControllerConfigData objectToSerialize) {		

			// A null argument returns null, not "{}".
			string serializedObject = null;

			if(objectToSerialize != null) {

				string result = string.Empty;

				// Result is still empty at this point, so this branch does not run.
				if(result.Length > 0) {
					if(result.LastIndexOf(",").Equals(result.Length-1)) {
						result = result.Remove(result.Length-1, 1);						
					}
				}

				serializedObject = "{"+result+"}";
			}

			return serializedObject;

		}			

		/// <summary>
		/// Validate this instance.
		/// </summary>
		/// <returns><c>true</c>, if validate was validated, <c>false</c> otherwise.</returns>
		public virtual bool Validate(string key = "")
		{
			// No field is checked, so the result is always true.
			bool isValid = true;

			return isValid;
		}
	}
}
