/*
 * Component that groups every tuning block for one controller under a single id, each block
 * exposed for serialization in the inspector.
 */
using UnityEngine;

namespace ElvaLia
{
	public class ControllerConfig : MonoBehaviour {
		public string
		ControllerId = "Controller name";
		public bool
		CanChangePlayer = true;
		/// <summary>
		/// Each block is created inline, so a freshly added component never has a null config
		/// group; values saved on the component replace these defaults when Unity deserializes it.
		/// </summary>
		[SerializeField]
		public MoveConfig
		MoveConfig = new MoveConfig();
		[SerializeField]
		public JumpConfig
		JumpConfig = new JumpConfig();
		[SerializeField]
		public FallConfig
		FallConfig = new FallConfig();
		[SerializeField]
		public RollConfig
		RollConfig = new RollConfig();
		[SerializeField]
		public WallRunConfig
		WallRunConfig = new WallRunConfig();
		[SerializeField]
		public AttackConfig
		AttackConfig = new AttackConfig();
		[SerializeField]
		public DefenseConfig
		DefenseConfig = new DefenseConfig();
		[SerializeField]
		public DropConfig
		DropConfig = new DropConfig();
		[SerializeField]
		public CameraConfig
		CameraConfig = new CameraConfig();
		[SerializeField]
		public CharacterControlerConfig
		CharacterControllerConfig = new CharacterControlerConfig();
		[SerializeField]
		public InvulnerabilityConfig
		InvulnerabilityConfig = new InvulnerabilityConfig();
	}
}
