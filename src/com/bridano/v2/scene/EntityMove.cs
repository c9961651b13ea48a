/*
 * Defines a protobuf-net message for one entity's movement record: identifiers, a move type,
 * origin and destination coordinates, hp, mp and sp values, a key code, three ulong timestamps and
 * several counters and parameters, under field numbers 1 through 25. Each value sits in a nullable
 * backing field, so "never set" stays distinct from "set to 0". The public property reads 0 when
 * unset, and any write marks the field present. A matching Specified property reports and toggles
 * presence, and the private ShouldSerialize and Reset pairs let the serializer skip absent fields
 * and clear them. Fields the contract does not know are kept in the extension object and written
 * back on re-serialization.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
using ComponentModel = System.ComponentModel;

namespace com.bridano.v2.scene
{
    /// <summary>
    /// The contract name fixes the message name in the schema, while the ProtoMember numbers below
    /// fix the wire layout. Renumbering or reusing a number breaks compatibility with peers that
    /// still use the old layout, whatever the property names.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EntityMove")]
    public class EntityMove : IExtensible
    {
        // Values of keycode and move_type the callers compare with (assigned here in order of use).
        public const int BIGSKILL_FLAG_KEYCODE_KEYDOWN = 1;
        public const int SCENE_MOVE_KEYCODE_IN = 2;
        public const int SCENE_MOVE_KEYCODE_OUT = 3;
        public const int SCENE_MOVE_KEYCODE_CHANGE_SCENE = 4;
        public const int CHANGE_CONFIG_AVATAR = 5;
        public const int CHANGE_CONFIG_BOAT = 6;
        public const int CHANGE_CONFIG_CAR = 7;
        public const int CHANGE_CONFIG_AIRSHIP = 8;
        public const int CHANGE_CONFIG_WEAPON = 9;
        public const int CHANGE_CONFIG_CLOTH = 10;
        /// <summary>
        /// A nested protobuf enum; its single member SetAIState goes on the wire as the number
        /// given in ProtoEnum, not as its name.
        /// </summary>
        [ProtoContract(Name=@"PlayerMove")]
        public enum PlayerMove
        {
            /// <summary>
            /// The Value here must stay equal to the C# value, because the serializer maps between
            /// the two by this attribute.
            /// </summary>
            [ProtoEnum(Name=@"SetAIState", Value=1)]
            SetAIState = 1
        }
        /// <summary>
        /// Every backing field is nullable: null means the field is absent from the message, and
        /// any non-null value, 0 included, is written out.
        /// </summary>
        private int? _entity_type;
        private int? _entity_id;
        private int? _move_type;
        private int? _origin_x;
        private int? _origin_y;
        private int? _origin_z;
        private int? _dest_x;
        private int? _dest_y;
        private int? _dest_z;
        private int? _current_hp;
        private int? _keycode;
        /// <summary>
        /// The three time fields use ulong?, so they are unsigned and encoded as plain varints; the
        /// code does not fix their unit or clock.
        /// </summary>
        private ulong? _csendtime;
        private ulong? _ssendtime;
        private ulong? _crecvdtime;
        private int? _framecount;
        private int? _random;
        private int? _current_mp;
        private int? _current_sp;
        private int? _param1;
        private int? _param2;
        private int? _param3;
        private int? _kill_count;
        private int? _hurt;
        private int? _char_status;
        private int? _thread;
        /// <summary>
        /// Holds the serialized bytes of unknown field numbers read from a stream. It stays null
        /// until the extensible helper creates it on demand.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement makes ints encode as plain varints: small non-negative values take one or
        /// two bytes, but any negative value takes ten bytes, because it is sign-extended to 64
        /// bits.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"entity_type", DataFormat = DataFormat.TwosComplement)]
        public int entity_type
        {
            // Reading an unset field yields 0, so callers that must tell "absent" from "zero" have
            // to check entity_typeSpecified instead.
            get { return _entity_type ?? default(int); }
            // Any assignment, 0 included, makes the field present, so setting entity_type = 0
            // still emits field 1 with value 0.
            set { _entity_type = value; }
        }
        /// <summary>
        /// XmlIgnore keeps the flag out of XML output, and Browsable(false) hides it from property
        /// grids; it exists only to expose presence.
        /// </summary>
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool entity_typeSpecified
        {
            // Presence is just a null test on the backing field, so it flips to true after the
            // first write through the setter.
            get { return _entity_type != null; }
            // The assignment runs only when the requested state differs from the current one.
            // Example: with _entity_type null, setting true finds value == (null == null), stores
            // entity_type, which reads 0, and the field becomes present as 0. With _entity_type 5,
            // setting false finds false == false and clears it to null. Setting true again while 5
            // is held changes nothing, so the value survives.
            set { if (value == (_entity_type == null))_entity_type = value ? entity_type : (int?)null; }
        }
        /// <summary>
        /// The serializer finds this by its ShouldSerialize prefix and writes field 1 only when it
        /// returns true.
        /// </summary>
        private bool ShouldSerializeentity_type() { return entity_typeSpecified; }
        /// <summary>
        /// Clearing goes through the Specified setter, so the field returns to null and reads 0
        /// again.
        /// </summary>
        private void Resetentity_type() { entity_typeSpecified = false; }

        /// <summary>
        /// Field 2 follows the same optional pattern as field 1: a null backing value means absent,
        /// and a read of an absent value gives 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"entity_id", DataFormat = DataFormat.TwosComplement)]
        public int entity_id
        {
            get { return _entity_id ?? default(int); }
            set { _entity_id = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool entity_idSpecified
        {
            get { return _entity_id != null; }
            set { if (value == (_entity_id == null))_entity_id = value ? entity_id : (int?)null; }
        }
        private bool ShouldSerializeentity_id() { return entity_idSpecified; }
        private void Resetentity_id() { entity_idSpecified = false; }

        /// <summary>
        /// move_type is a plain int on the wire; the constants at the top of the class are not tied
        /// to it by any check, so values outside them are stored and sent unchanged.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"move_type", DataFormat = DataFormat.TwosComplement)]
        public int move_type
        {
            get { return _move_type ?? default(int); }
            set { _move_type = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool move_typeSpecified
        {
            get { return _move_type != null; }
            set { if (value == (_move_type == null))_move_type = value ? move_type : (int?)null; }
        }
        private bool ShouldSerializemove_type() { return move_typeSpecified; }
        private void Resetmove_type() { move_typeSpecified = false; }

        /// <summary>
        /// Origin x, y and z take fields 4 to 6, and destination x, y and z take 7 to 9. Each axis
        /// has its own presence, so a message can carry some coordinates and leave others unset.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"origin_x", DataFormat = DataFormat.TwosComplement)]
        public int origin_x
        {
            get { return _origin_x ?? default(int); }
            set { _origin_x = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool origin_xSpecified
        {
            get { return _origin_x != null; }
            set { if (value == (_origin_x == null))_origin_x = value ? origin_x : (int?)null; }
        }
        private bool ShouldSerializeorigin_x() { return origin_xSpecified; }
        private void Resetorigin_x() { origin_xSpecified = false; }

        [ProtoMember(5, IsRequired = false, Name = @"origin_y", DataFormat = DataFormat.TwosComplement)]
        public int origin_y
        {
            get { return _origin_y ?? default(int); }
            set { _origin_y = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool origin_ySpecified
        {
            get { return _origin_y != null; }
            set { if (value == (_origin_y == null))_origin_y = value ? origin_y : (int?)null; }
        }
        private bool ShouldSerializeorigin_y() { return origin_ySpecified; }
        private void Resetorigin_y() { origin_ySpecified = false; }

        [ProtoMember(6, IsRequired = false, Name = @"origin_z", DataFormat = DataFormat.TwosComplement)]
        public int origin_z
        {
            get { return _origin_z ?? default(int); }
            set { _origin_z = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool origin_zSpecified
        {
            get { return _origin_z != null; }
            set { if (value == (_origin_z == null))_origin_z = value ? origin_z : (int?)null; }
        }
        private bool ShouldSerializeorigin_z() { return origin_zSpecified; }
        private void Resetorigin_z() { origin_zSpecified = false; }

        [ProtoMember(7, IsRequired = false, Name = @"dest_x", DataFormat = DataFormat.TwosComplement)]
        public int dest_x
        {
            get { return _dest_x ?? default(int); }
            set { _dest_x = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool dest_xSpecified
        {
            get { return _dest_x != null; }
            // As with every Specified setter here, turning the flag on for an unset axis stores 0
            // for it, not any value from origin_x or another field.
            set { if (value == (_dest_x == null))_dest_x = value ? dest_x : (int?)null; }
        }
        private bool ShouldSerializedest_x() { return dest_xSpecified; }
        private void Resetdest_x() { dest_xSpecified = false; }

        [ProtoMember(8, IsRequired = false, Name = @"dest_y", DataFormat = DataFormat.TwosComplement)]
        public int dest_y
        {
            get { return _dest_y ?? default(int); }
            set { _dest_y = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool dest_ySpecified
        {
            get { return _dest_y != null; }
            set { if (value == (_dest_y == null))_dest_y = value ? dest_y : (int?)null; }
        }
        private bool ShouldSerializedest_y() { return dest_ySpecified; }
        private void Resetdest_y() { dest_ySpecified = false; }

        [ProtoMember(9, IsRequired = false, Name = @"dest_z", DataFormat = DataFormat.TwosComplement)]
        public int dest_z
        {
            get { return _dest_z ?? default(int); }
            set { _dest_z = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool dest_zSpecified
        {
            get { return _dest_z != null; }
            set { if (value == (_dest_z == null))_dest_z = value ? dest_z : (int?)null; }
        }
        private bool ShouldSerializedest_z() { return dest_zSpecified; }
        private void Resetdest_z() { dest_zSpecified = false; }

        /// <summary>
        /// current_hp, current_mp and current_sp are fields 10, 17 and 18; they are not adjacent in
        /// numbering, though they are all optional ints of the same kind.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"current_hp", DataFormat = DataFormat.TwosComplement)]
        public int current_hp
        {
            get { return _current_hp ?? default(int); }
            set { _current_hp = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool current_hpSpecified
        {
            get { return _current_hp != null; }
            set { if (value == (_current_hp == null))_current_hp = value ? current_hp : (int?)null; }
        }
        private bool ShouldSerializecurrent_hp() { return current_hpSpecified; }
        private void Resetcurrent_hp() { current_hpSpecified = false; }

        /// <summary>
        /// keycode is field 11 and holds any int. The BIGSKILL and SCENE_MOVE constants above are
        /// compared against it by callers; the code here does not enforce them.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = @"keycode", DataFormat = DataFormat.TwosComplement)]
        public int keycode
        {
            get { return _keycode ?? default(int); }
            set { _keycode = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool keycodeSpecified
        {
            get { return _keycode != null; }
            set { if (value == (_keycode == null))_keycode = value ? keycode : (int?)null; }
        }
        private bool ShouldSerializekeycode() { return keycodeSpecified; }
        private void Resetkeycode() { keycodeSpecified = false; }

        /// <summary>
        /// The ulong time fields at 12 to 14 keep the full unsigned range; values above
        /// long.MaxValue encode as ten-byte varints.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name = @"csendtime", DataFormat = DataFormat.TwosComplement)]
        public ulong csendtime
        {
            // The fallback uses default(ulong), which is 0, so an absent timestamp reads as 0 and
            // cannot be told from a real zero without csendtimeSpecified.
            get { return _csendtime ?? default(ulong); }
            set { _csendtime = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool csendtimeSpecified
        {
            get { return _csendtime != null; }
            // The cast to ulong? is required because the conditional's branches must share a
            // nullable type before null can be chosen.
            set { if (value == (_csendtime == null))_csendtime = value ? csendtime : (ulong?)null; }
        }
        private bool ShouldSerializecsendtime() { return csendtimeSpecified; }
        private void Resetcsendtime() { csendtimeSpecified = false; }

        [ProtoMember(13, IsRequired = false, Name = @"ssendtime", DataFormat = DataFormat.TwosComplement)]
        public ulong ssendtime
        {
            get { return _ssendtime ?? default(ulong); }
            set { _ssendtime = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool ssendtimeSpecified
        {
            get { return _ssendtime != null; }
            set { if (value == (_ssendtime == null))_ssendtime = value ? ssendtime : (ulong?)null; }
        }
        private bool ShouldSerializessendtime() { return ssendtimeSpecified; }
        private void Resetssendtime() { ssendtimeSpecified = false; }

        [ProtoMember(14, IsRequired = false, Name = @"crecvdtime", DataFormat = DataFormat.TwosComplement)]
        public ulong crecvdtime
        {
            get { return _crecvdtime ?? default(ulong); }
            set { _crecvdtime = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool crecvdtimeSpecified
        {
            get { return _crecvdtime != null; }
            set { if (value == (_crecvdtime == null))_crecvdtime = value ? crecvdtime : (ulong?)null; }
        }
        private bool ShouldSerializecrecvdtime() { return crecvdtimeSpecified; }
        private void Resetcrecvdtime() { crecvdtimeSpecified = false; }

        /// <summary>
        /// framecount and random are fields 15 and 16; both are optional ints encoded as varints
        /// like the rest.
        /// </summary>
        [ProtoMember(15, IsRequired = false, Name = @"framecount", DataFormat = DataFormat.TwosComplement)]
        public int framecount
        {
            get { return _framecount ?? default(int); }
            set { _framecount = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool framecountSpecified
        {
            get { return _framecount != null; }
            set { if (value == (_framecount == null))_framecount = value ? framecount : (int?)null; }
        }
        private bool ShouldSerializeframecount() { return framecountSpecified; }
        private void Resetframecount() { framecountSpecified = false; }

        [ProtoMember(16, IsRequired = false, Name = @"random", DataFormat = DataFormat.TwosComplement)]
        public int random
        {
            get { return _random ?? default(int); }
            set { _random = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool randomSpecified
        {
            get { return _random != null; }
            set { if (value == (_random == null))_random = value ? random : (int?)null; }
        }
        private bool ShouldSerializerandom() { return randomSpecified; }
        private void Resetrandom() { randomSpecified = false; }

        [ProtoMember(17, IsRequired = false, Name = @"current_mp", DataFormat = DataFormat.TwosComplement)]
        public int current_mp
        {
            get { return _current_mp ?? default(int); }
            set { _current_mp = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool current_mpSpecified
        {
            get { return _current_mp != null; }
            set { if (value == (_current_mp == null))_current_mp = value ? current_mp : (int?)null; }
        }
        private bool ShouldSerializecurrent_mp() { return current_mpSpecified; }
        private void Resetcurrent_mp() { current_mpSpecified = false; }

        [ProtoMember(18, IsRequired = false, Name = @"current_sp", DataFormat = DataFormat.TwosComplement)]
        public int current_sp
        {
            get { return _current_sp ?? default(int); }
            set { _current_sp = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool current_spSpecified
        {
            get { return _current_sp != null; }
            set { if (value == (_current_sp == null))_current_sp = value ? current_sp : (int?)null; }
        }
        private bool ShouldSerializecurrent_sp() { return current_spSpecified; }
        private void Resetcurrent_sp() { current_spSpecified = false; }

        /// <summary>
        /// param1, param2 and param3 are fields 19 to 21, each kept present or absent on its own.
        /// </summary>
        [ProtoMember(19, IsRequired = false, Name = @"param1", DataFormat = DataFormat.TwosComplement)]
        public int param1
        {
            get { return _param1 ?? default(int); }
            set { _param1 = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool param1Specified
        {
            get { return _param1 != null; }
            set { if (value == (_param1 == null))_param1 = value ? param1 : (int?)null; }
        }
        private bool ShouldSerializeparam1() { return param1Specified; }
        private void Resetparam1() { param1Specified = false; }

        [ProtoMember(20, IsRequired = false, Name = @"param2", DataFormat = DataFormat.TwosComplement)]
        public int param2
        {
            get { return _param2 ?? default(int); }
            set { _param2 = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool param2Specified
        {
            get { return _param2 != null; }
            set { if (value == (_param2 == null))_param2 = value ? param2 : (int?)null; }
        }
        private bool ShouldSerializeparam2() { return param2Specified; }
        private void Resetparam2() { param2Specified = false; }

        [ProtoMember(21, IsRequired = false, Name = @"param3", DataFormat = DataFormat.TwosComplement)]
        public int param3
        {
            get { return _param3 ?? default(int); }
            set { _param3 = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool param3Specified
        {
            get { return _param3 != null; }
            set { if (value == (_param3 == null))_param3 = value ? param3 : (int?)null; }
        }
        private bool ShouldSerializeparam3() { return param3Specified; }
        private void Resetparam3() { param3Specified = false; }

        /// <summary>
        /// kill_count, hurt and char_status take fields 22 to 24, and thread takes 25, the highest
        /// number used by this contract.
        /// </summary>
        [ProtoMember(22, IsRequired = false, Name = @"kill_count", DataFormat = DataFormat.TwosComplement)]
        public int kill_count
        {
            get { return _kill_count ?? default(int); }
            set { _kill_count = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool kill_countSpecified
        {
            get { return _kill_count != null; }
            set { if (value == (_kill_count == null))_kill_count = value ? kill_count : (int?)null; }
        }
        private bool ShouldSerializekill_count() { return kill_countSpecified; }
        private void Resetkill_count() { kill_countSpecified = false; }

        [ProtoMember(23, IsRequired = false, Name = @"hurt", DataFormat = DataFormat.TwosComplement)]
        public int hurt
        {
            get { return _hurt ?? default(int); }
            set { _hurt = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool hurtSpecified
        {
            get { return _hurt != null; }
            set { if (value == (_hurt == null))_hurt = value ? hurt : (int?)null; }
        }
        private bool ShouldSerializehurt() { return hurtSpecified; }
        private void Resethurt() { hurtSpecified = false; }

        [ProtoMember(24, IsRequired = false, Name = @"char_status", DataFormat = DataFormat.TwosComplement)]
        public int char_status
        {
            get { return _char_status ?? default(int); }
            set { _char_status = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool char_statusSpecified
        {
            get { return _char_status != null; }
            set { if (value == (_char_status == null))_char_status = value ? char_status : (int?)null; }
        }
        private bool ShouldSerializechar_status() { return char_statusSpecified; }
        private void Resetchar_status() { char_statusSpecified = false; }

        [ProtoMember(25, IsRequired = false, Name = @"thread", DataFormat = DataFormat.TwosComplement)]
        public int thread
        {
            get { return _thread ?? default(int); }
            set { _thread = value; }
        }
        [XmlIgnore]
        [ComponentModel::Browsable(false)]
        public bool threadSpecified
        {
            get { return _thread != null; }
            set { if (value == (_thread == null))_thread = value ? thread : (int?)null; }
        }
        /// <summary>
        /// The ShouldSerialize and Reset methods are private; the serializer reaches them by
        /// reflection through their name pattern, so renaming a property without renaming them
        /// stops presence checks from being applied.
        /// </summary>
        private bool ShouldSerializethread() { return threadSpecified; }
        private void Resetthread() { threadSpecified = false; }
        /// <summary>
        /// Explicit implementation of IExtensible. It delegates to the protobuf-net helper, which
        /// passes the field by ref so that a newly created extension object, when createIfMissing
        /// is true, is stored back on this instance for later writes.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
