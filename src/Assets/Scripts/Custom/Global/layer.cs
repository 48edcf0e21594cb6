/*
 * Caches Unity layer indices, looked up by name when the class is first used, and combines them
 * into bit masks for raycasts and targeting. Mask's fields read those indices on their own first
 * use.
 */
using UnityEngine;

public class Layers {
	private const string enemy = "Enemy";
	private const string police = "Police";
	private const string debris = "Debris";
	private const string empty = "Empty";
	private const string crate = "Crate";
	private const string sand = "Sand";
	private const string floor = "Floor";
	private const string rpg = "RPG";
	private const string people = "People";
	private const string Cover = "PlayerCover";
	private const string DropDowns = "DropDowns";
	private const string DestruItems = "destruItem";
	private const string partner = "Partner";

	/// <summary>
	/// NameToLayer returns -1 for an undefined name. C# masks shift counts to five bits, so 1
	/// &lt;&lt; -1 in the masks below becomes 1 &lt;&lt; 31.
	/// </summary>
	public static int Default = LayerMask.NameToLayer("Default");
	public static int Enemy = LayerMask.NameToLayer("Enemy");
	public static int Police = LayerMask.NameToLayer("Police");
	public static int People = LayerMask.NameToLayer("People");
	public static int Debris = LayerMask.NameToLayer("Debris");
	public static int Empty = LayerMask.NameToLayer("Empty");
	public static int Crate = LayerMask.NameToLayer("Crate");
	public static int Sand = LayerMask.NameToLayer("Sand");
	public static int Floor = LayerMask.NameToLayer("Floor");
	public static int RPG = LayerMask.NameToLayer("RPG");
	public static int PlayerCover = LayerMask.NameToLayer("PlayerCover");
    public static int DropDown = LayerMask.NameToLayer("DropDowns");
    public static int DestruItem = LayerMask.NameToLayer("destruItem");
    public static int Partner = LayerMask.NameToLayer("Partner");

	/// <summary>
	/// Each mask has one bit per layer index. Those built with ~ include every layer except the
	/// listed ones, e.g. with Debris at 8, BulletBlockers is all bits but bit 8.
	/// </summary>
	public static class Mask {
		public static int BulletBlockers		= ~(1 << Debris);
		/// <summary>
		/// Shifts bind tighter than |, so the three bits are ORed first and then inverted as a
		/// whole.
		/// </summary>
		public static int PlayerBlockers		= ~(1 << Debris | 1 << PlayerCover | 1 << Police);
		public static int EnemyBlockers			= ~(1 << Debris | 1 << Enemy | 1 << Crate);
		public static int Players				= 1 << Police | 1 << People;
        public static int RobotBlockers = 1 << Police | 1 << Partner | 1 << PlayerCover;
        public static int PveRole = 1 << Police | 1 << Partner;
        public static int PvpRole = 1 << Police | 1 << Partner | 1 << Enemy;
        public static int AutoAim = 1 << Enemy | 1<<Crate;  //make crate like enemy to auto aim
        public static int CrossRed = 1 << Enemy | 1 << Crate | 1 << DropDown | 1 << DestruItem;
    }
	
}
