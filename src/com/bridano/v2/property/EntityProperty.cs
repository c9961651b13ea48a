/*
 * Holds a flat set of optional integer stats for an entity as a protobuf-net message. Each stat
 * keeps its value in a nullable field, where null means absent; the public int property reads 0
 * while absent, and any assignment marks it present. The matching Specified flag and the
 * ShouldSerialize and Reset methods read or clear that presence, so the serializer writes only
 * stats that were assigned or decoded from input. Stats are independent of each other, nothing
 * validates ranges, and no call order is required. Fields the contract does not know are kept in
 * an extension object so they survive a decode and re-encode.
 */
namespace com.bridano.v2.property {
	/// <summary>
	/// Name is metadata only; the binary encoding identifies members solely by their ProtoMember
	/// numbers, so renaming a property leaves encoded bytes unchanged but changing or reusing a
	/// number breaks existing data.
	/// </summary>
	[ProtoBuf.ProtoContract(Name = @"EntityProperty")]
  [System.Serializable]
	public class EntityProperty : ProtoBuf.IExtensible
	{
		/// <summary>
		/// A null value is the only record that hp is absent; the getter, setter, flag and both
		/// convention methods all go through this field.
		/// </summary>
		private int? _hp;
  /// <summary>
  /// TwosComplement writes a plain varint, so small non-negative values are short but a negative
  /// value such as hp = -1 is sign-extended to 64 bits and takes ten bytes. IsRequired = false
  /// means a message without field 1 decodes fine and leaves _hp null.
  /// </summary>
  [ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp
		{
			// An absent stat reads as 0, so hp == 0 cannot tell an explicit zero from a missing
			// stat; check hpSpecified for that.
			get { return _hp ?? default(int); }
			// Every assignment makes the stat present, including 0: on a new instance, hp = 0
			// turns hpSpecified true and field 1 is then written with value 0.
			set { _hp = value; }
		}
    /// <summary>
    /// XmlIgnore keeps the flag out of XML output while XmlSerializer still uses the name+Specified
    /// pattern to decide whether to emit hp; Browsable(false) hides it from property grids.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool hpSpecified
		{
			get { return _hp != null; }
			set
			{
				// The test is true only when the requested state differs from the current one, so
				// redundant sets do nothing. Setting true on an absent stat stores this.hp, which
				// is 0 at that moment; setting true on a present stat keeps its value; setting
				// false discards the value for good.
				if (value == (_hp == null))
					_hp = value ? this.hp : (int?)null;
			}
		}

		/// <summary>
		/// protobuf-net finds ShouldSerialize plus the member name by convention, private or not,
		/// and skips field 1 when it returns false, so an absent stat costs no bytes.
		/// </summary>
		private bool ShouldSerializehp() { return hpSpecified; }
		/// <summary>
		/// Reset plus the member name restores the default by clearing presence rather than storing
		/// 0; afterwards hp reads 0 and field 1 is omitted.
		/// </summary>
		private void Resethp() { hpSpecified = false; }

		/// <summary>
		/// max_hp is not tied to hp by this class: hp = 150 with max_hp = 100 is stored and
		/// serialized exactly as given.
		/// </summary>
		private int? _max_hp;
  [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"max_hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int max_hp
		{
			get { return _max_hp ?? default(int); }
			set { _max_hp = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool max_hpSpecified
		{
			get { return _max_hp != null; }
			set
			{
				// An explicitly set value, even max_hp = 0, survives max_hpSpecified = true
				// unchanged; only false clears it.
				if (value == (_max_hp == null))
					_max_hp = value ? this.max_hp : (int?)null;
			}
		}

		private bool ShouldSerializemax_hp() { return max_hpSpecified; }
		private void Resetmax_hp() { max_hpSpecified = false; }

		/// <summary>
		/// Presence is tracked per stat, so mpSpecified can be true while max_mp is still absent
		/// and omitted from output.
		/// </summary>
		private int? _mp;
  [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mp
		{
			get { return _mp ?? default(int); }
			set { _mp = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool mpSpecified
		{
			get { return _mp != null; }
			set
			{
				if (value == (_mp == null))
					_mp = value ? this.mp : (int?)null;
			}
		}

		private bool ShouldSerializemp() { return mpSpecified; }
		private void Resetmp() { mpSpecified = false; }

		private int? _max_mp;
  /// <summary>
  /// If field 4 occurs more than once in the input, the usual protobuf rule for scalars applies and
  /// the last occurrence wins.
  /// </summary>
  [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"max_mp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int max_mp
		{
			get { return _max_mp ?? default(int); }
			set { _max_mp = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool max_mpSpecified
		{
			get { return _max_mp != null; }
			set
			{
				if (value == (_max_mp == null))
					_max_mp = value ? this.max_mp : (int?)null;
			}
		}

		private bool ShouldSerializemax_mp() { return max_mpSpecified; }
		private void Resetmax_mp() { max_mpSpecified = false; }

		/// <summary>
		/// Nothing bounds rage by max_rage or forbids negatives; any int is accepted and
		/// round-trips.
		/// </summary>
		private int? _rage;
  [ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rage
		{
			get { return _rage ?? default(int); }
			set { _rage = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool rageSpecified
		{
			get { return _rage != null; }
			set
			{
				if (value == (_rage == null))
					_rage = value ? this.rage : (int?)null;
			}
		}

		private bool ShouldSerializerage() { return rageSpecified; }
		private void Resetrage() { rageSpecified = false; }

		private int? _max_rage;
  /// <summary>
  /// Deserializing into an existing instance merges: fields missing from the input, such as
  /// max_rage, keep their current value and presence.
  /// </summary>
  [ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"max_rage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int max_rage
		{
			get { return _max_rage ?? default(int); }
			set { _max_rage = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool max_rageSpecified
		{
			get { return _max_rage != null; }
			set
			{
				if (value == (_max_rage == null))
					_max_rage = value ? this.max_rage : (int?)null;
			}
		}

		private bool ShouldSerializemax_rage() { return max_rageSpecified; }
		private void Resetmax_rage() { max_rageSpecified = false; }

		/// <summary>
		/// attack_min and attack_max are stored independently; min 30 with max 10 is kept as is, so
		/// any code reading them as a range must check the order itself.
		/// </summary>
		private int? _attack_min;
  [ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"attack_min", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attack_min
		{
			get { return _attack_min ?? default(int); }
			set { _attack_min = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool attack_minSpecified
		{
			get { return _attack_min != null; }
			set
			{
				if (value == (_attack_min == null))
					_attack_min = value ? this.attack_min : (int?)null;
			}
		}

		private bool ShouldSerializeattack_min() { return attack_minSpecified; }
		private void Resetattack_min() { attack_minSpecified = false; }

		private int? _attack_max;
  /// <summary>
  /// Field 8 is encoded with key byte 0x40, from (8 &lt;&lt; 3) | 0 for the varint wire type.
  /// </summary>
  [ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"attack_max", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attack_max
		{
			get { return _attack_max ?? default(int); }
			set { _attack_max = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool attack_maxSpecified
		{
			get { return _attack_max != null; }
			set
			{
				if (value == (_attack_max == null))
					_attack_max = value ? this.attack_max : (int?)null;
			}
		}

		private bool ShouldSerializeattack_max() { return attack_maxSpecified; }
		private void Resetattack_max() { attack_maxSpecified = false; }

		private int? _spell_min;
  /// <summary>
  /// Every stat here shares one wire type, so the key is always the field number shifted left three
  /// bits.
  /// </summary>
  [ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"spell_min", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int spell_min
		{
			get { return _spell_min ?? default(int); }
			set { _spell_min = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool spell_minSpecified
		{
			get { return _spell_min != null; }
			set
			{
				if (value == (_spell_min == null))
					_spell_min = value ? this.spell_min : (int?)null;
			}
		}

		private bool ShouldSerializespell_min() { return spell_minSpecified; }
		private void Resetspell_min() { spell_minSpecified = false; }

		private int? _spell_max;
  /// <summary>
  /// Worked encoding: spell_max = 300 gives key byte 0x50, from (10 &lt;&lt; 3) | 0, then the
  /// varint bytes 0xAC 0x02, because 300 splits into low seven bits 0x2C with the continuation bit
  /// set and a remainder of 2.
  /// </summary>
  [ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"spell_max", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int spell_max
		{
			get { return _spell_max ?? default(int); }
			set { _spell_max = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool spell_maxSpecified
		{
			get { return _spell_max != null; }
			set
			{
				if (value == (_spell_max == null))
					_spell_max = value ? this.spell_max : (int?)null;
			}
		}

		private bool ShouldSerializespell_max() { return spell_maxSpecified; }
		private void Resetspell_max() { spell_maxSpecified = false; }

		private int? _attack_defence;
  /// <summary>
  /// Field numbers up to 15 keep the key to one byte; here 11 gives key 0x58.
  /// </summary>
  [ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"attack_defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attack_defence
		{
			get { return _attack_defence ?? default(int); }
			set { _attack_defence = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool attack_defenceSpecified
		{
			get { return _attack_defence != null; }
			set
			{
				if (value == (_attack_defence == null))
					_attack_defence = value ? this.attack_defence : (int?)null;
			}
		}

		private bool ShouldSerializeattack_defence() { return attack_defenceSpecified; }
		private void Resetattack_defence() { attack_defenceSpecified = false; }

		private int? _spell_defence;
  /// <summary>
  /// spell_defence follows the same presence rules as attack_defence but is written under its own
  /// tag, 12.
  /// </summary>
  [ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"spell_defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int spell_defence
		{
			get { return _spell_defence ?? default(int); }
			set { _spell_defence = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool spell_defenceSpecified
		{
			get { return _spell_defence != null; }
			set
			{
				if (value == (_spell_defence == null))
					_spell_defence = value ? this.spell_defence : (int?)null;
			}
		}

		private bool ShouldSerializespell_defence() { return spell_defenceSpecified; }
		private void Resetspell_defence() { spell_defenceSpecified = false; }

		private int? _critical_strike;
  /// <summary>
  /// critical_strike and critical_strike_value use separate tags, 13 and 22, and either can be
  /// present without the other.
  /// </summary>
  [ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"critical_strike", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int critical_strike
		{
			get { return _critical_strike ?? default(int); }
			set { _critical_strike = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool critical_strikeSpecified
		{
			get { return _critical_strike != null; }
			set
			{
				if (value == (_critical_strike == null))
					_critical_strike = value ? this.critical_strike : (int?)null;
			}
		}

		private bool ShouldSerializecritical_strike() { return critical_strikeSpecified; }
		private void Resetcritical_strike() { critical_strikeSpecified = false; }

		private int? _attack_effect;
  /// <summary>
  /// No member here takes tag 14 or 19; input carrying those fields still decodes, and their bytes
  /// go to the extension object instead of a property.
  /// </summary>
  [ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"attack_effect", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int attack_effect
		{
			get { return _attack_effect ?? default(int); }
			set { _attack_effect = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool attack_effectSpecified
		{
			get { return _attack_effect != null; }
			set
			{
				if (value == (_attack_effect == null))
					_attack_effect = value ? this.attack_effect : (int?)null;
			}
		}

		private bool ShouldSerializeattack_effect() { return attack_effectSpecified; }
		private void Resetattack_effect() { attack_effectSpecified = false; }

		private int? _effect_value;
  /// <summary>
  /// From field 16 on, the key needs two bytes: (16 &lt;&lt; 3) = 128 encodes as the varint 0x80
  /// 0x01, so effect_value set to 5 costs three bytes in total.
  /// </summary>
  [ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"effect_value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int effect_value
		{
			get { return _effect_value ?? default(int); }
			set { _effect_value = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool effect_valueSpecified
		{
			get { return _effect_value != null; }
			set
			{
				if (value == (_effect_value == null))
					_effect_value = value ? this.effect_value : (int?)null;
			}
		}

		private bool ShouldSerializeeffect_value() { return effect_valueSpecified; }
		private void Reseteffect_value() { effect_valueSpecified = false; }

		private int? _fire_defence;
  /// <summary>
  /// An absent fire_defence is not written at all, while fire_defence = 0 set explicitly costs its
  /// two-byte key plus one value byte.
  /// </summary>
  [ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"fire_defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fire_defence
		{
			get { return _fire_defence ?? default(int); }
			set { _fire_defence = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool fire_defenceSpecified
		{
			get { return _fire_defence != null; }
			set
			{
				if (value == (_fire_defence == null))
					_fire_defence = value ? this.fire_defence : (int?)null;
			}
		}

		private bool ShouldSerializefire_defence() { return fire_defenceSpecified; }
		private void Resetfire_defence() { fire_defenceSpecified = false; }

		private int? _ice_defence;
  /// <summary>
  /// Reading ice_defence on a message whose field 18 was never decoded returns 0 with
  /// ice_defenceSpecified false.
  /// </summary>
  [ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"ice_defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ice_defence
		{
			get { return _ice_defence ?? default(int); }
			set { _ice_defence = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool ice_defenceSpecified
		{
			get { return _ice_defence != null; }
			set
			{
				if (value == (_ice_defence == null))
					_ice_defence = value ? this.ice_defence : (int?)null;
			}
		}

		private bool ShouldSerializeice_defence() { return ice_defenceSpecified; }
		private void Resetice_defence() { ice_defenceSpecified = false; }

		private int? _thunder_defence;
  /// <summary>
  /// thunder_defence jumps from tag 18 to 20; the numbers only need to be unique within this
  /// contract, not contiguous.
  /// </summary>
  [ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"thunder_defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int thunder_defence
		{
			get { return _thunder_defence ?? default(int); }
			set { _thunder_defence = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool thunder_defenceSpecified
		{
			get { return _thunder_defence != null; }
			set
			{
				if (value == (_thunder_defence == null))
					_thunder_defence = value ? this.thunder_defence : (int?)null;
			}
		}

		private bool ShouldSerializethunder_defence() { return thunder_defenceSpecified; }
		private void Resetthunder_defence() { thunder_defenceSpecified = false; }

		private int? _flood_defence;
  /// <summary>
  /// Assigning flood_defence twice simply overwrites; presence stays true and the second value is
  /// what gets written.
  /// </summary>
  [ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"flood_defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int flood_defence
		{
			get { return _flood_defence ?? default(int); }
			set { _flood_defence = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool flood_defenceSpecified
		{
			get { return _flood_defence != null; }
			set
			{
				if (value == (_flood_defence == null))
					_flood_defence = value ? this.flood_defence : (int?)null;
			}
		}

		private bool ShouldSerializeflood_defence() { return flood_defenceSpecified; }
		private void Resetflood_defence() { flood_defenceSpecified = false; }

		private int? _critical_strike_value;
  /// <summary>
  /// critical_strike_value is independent of critical_strike, so a message may carry either one
  /// alone.
  /// </summary>
  [ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"critical_strike_value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int critical_strike_value
		{
			get { return _critical_strike_value ?? default(int); }
			set { _critical_strike_value = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool critical_strike_valueSpecified
		{
			get { return _critical_strike_value != null; }
			set
			{
				if (value == (_critical_strike_value == null))
					_critical_strike_value = value ? this.critical_strike_value : (int?)null;
			}
		}

		private bool ShouldSerializecritical_strike_value() { return critical_strike_valueSpecified; }
		private void Resetcritical_strike_value() { critical_strike_valueSpecified = false; }

		private int? _dodge;
  /// <summary>
  /// dodge accepts any int, including negatives, which are written with the ten-byte TwosComplement
  /// encoding.
  /// </summary>
  [ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"dodge", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int dodge
		{
			get { return _dodge ?? default(int); }
			set { _dodge = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool dodgeSpecified
		{
			get { return _dodge != null; }
			set
			{
				if (value == (_dodge == null))
					_dodge = value ? this.dodge : (int?)null;
			}
		}

		private bool ShouldSerializedodge() { return dodgeSpecified; }
		private void Resetdodge() { dodgeSpecified = false; }

		private int? _ignore_demage;
  /// <summary>
  /// ignore_demage and ignore_demage_value (tags 24 and 25) are two separate optional ints with no
  /// link enforced between them.
  /// </summary>
  [ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"ignore_demage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ignore_demage
		{
			get { return _ignore_demage ?? default(int); }
			set { _ignore_demage = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool ignore_demageSpecified
		{
			get { return _ignore_demage != null; }
			set
			{
				if (value == (_ignore_demage == null))
					_ignore_demage = value ? this.ignore_demage : (int?)null;
			}
		}

		private bool ShouldSerializeignore_demage() { return ignore_demageSpecified; }
		private void Resetignore_demage() { ignore_demageSpecified = false; }

		private int? _ignore_demage_value;
  /// <summary>
  /// Clearing ignore_demage_valueSpecified drops only this stat; ignore_demage keeps its own
  /// presence.
  /// </summary>
  [ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"ignore_demage_value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ignore_demage_value
		{
			get { return _ignore_demage_value ?? default(int); }
			set { _ignore_demage_value = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool ignore_demage_valueSpecified
		{
			get { return _ignore_demage_value != null; }
			set
			{
				if (value == (_ignore_demage_value == null))
					_ignore_demage_value = value ? this.ignore_demage_value : (int?)null;
			}
		}

		private bool ShouldSerializeignore_demage_value() { return ignore_demage_valueSpecified; }
		private void Resetignore_demage_value() { ignore_demage_valueSpecified = false; }

		private int? _ignore_defence;
  /// <summary>
  /// ignore_defence is the last and highest tag in the contract, 26; a new member must take an
  /// unused number to stay compatible.
  /// </summary>
  [ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"ignore_defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ignore_defence
		{
			get { return _ignore_defence ?? default(int); }
			set { _ignore_defence = value; }
		}
    [System.Xml.Serialization.XmlIgnore]
    [System.ComponentModel.Browsable(false)]
		public bool ignore_defenceSpecified
		{
			get { return _ignore_defence != null; }
			set
			{
				if (value == (_ignore_defence == null))
					_ignore_defence = value ? this.ignore_defence : (int?)null;
			}
		}

		private bool ShouldSerializeignore_defence() { return ignore_defenceSpecified; }
		private void Resetignore_defence() { ignore_defenceSpecified = false; }

		/// <summary>
		/// Stays null until protobuf-net needs to store unknown fields read during decoding; those
		/// bytes are written back when the instance is serialized again.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The explicit interface implementation keeps this off the class's public surface; with
		/// createIfMissing false it can return null, and with true the shared helper creates the
		/// store on demand and saves it in the field through the ref parameter.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
		
}
