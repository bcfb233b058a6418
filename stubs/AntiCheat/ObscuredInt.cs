// Stand-in for the anti-cheat plugin's ObscuredInt: an int kept XORed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		// default(ObscuredInt) has key 0 and hidden 0, so it reads as 0.
		private int key;
		private int hidden;

		private ObscuredInt(int value)
		{
			key = System.Random.Shared.Next(1, int.MaxValue);
			hidden = value ^ key;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hidden ^ value.key; }
		public static ObscuredInt operator ++(ObscuredInt input) { return new ObscuredInt(input + 1); }
		public static ObscuredInt operator --(ObscuredInt input) { return new ObscuredInt(input - 1); }

		public bool Equals(ObscuredInt other) { return (int)this == (int)other; }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return ((int)this).GetHashCode(); }
		public override string ToString() { return ((int)this).ToString(); }
	}
}
