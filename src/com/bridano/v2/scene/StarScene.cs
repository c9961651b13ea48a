/*
 * Defines protobuf-net message contracts for scene traffic: entity movement, frame record batches,
 * adding players and NPCs, removing entities, entering a scene, HP updates and city region
 * operations. Each class has an id field typed as kScene. Its getter falls back to a
 * class-specific kScene constant when unset, so a new message reports its own kind without any
 * setup. Optional scalars live in nullable backing fields, each paired with a Specified property
 * and ShouldSerialize/Reset methods that protobuf-net consults by name to decide whether to write
 * the field. Required fields are plain ints that are always written, and repeated fields are
 * read-only lists created with the object and filled in place. Unrecognised wire fields are kept
 * per instance through IExtensible.
 */
namespace com.bridano.v2.scene
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Wraps one EntityMove payload plus an optional log string. MessageBattleFrameRecordNoti below
    /// carries a list of these in entity_moves.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageEntityMove")]
    public class MessageEntityMove : IExtensible
    {
        /// <summary>
        /// Integer form of kScene.kMessageScene_Movement_CS, the same value the id getter falls
        /// back to. As a const it can be used in switch labels without creating an instance.
        /// </summary>
        public const int msgIdentifity = (int)com.bridano.v2.scene.kScene.kMessageScene_Movement_CS;
        /// <summary>
        /// Null means id was never set or was cleared by Resetid; the getter then returns the class
        /// default instead.
        /// </summary>
        private int? _id;
        private EntityMove _moves;
        private string _logs;
        /// <summary>
        /// Holds fields read from the wire that match no member here, so they can be carried along
        /// when the message is written again; it stays null until something asks for it to be
        /// created.
        /// </summary>
        private IExtension extensionObject;

        public MessageEntityMove()
        {
        }

        /// <summary>
        /// Explicit interface implementation used by protobuf-net. With createIfMissing false it
        /// hands back the current extension object, which may still be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                // When unset this returns kMessageScene_Movement_CS, so reading id never shows
                // whether it is present; idSpecified is the only way to tell.
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_Movement_CS : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                // Any assignment, even of the default constant, marks the field present, so it
                // will be written.
                this._id = new int?((int) value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                // Acts only when the request changes presence. true while null stores a value,
                // false while set clears it, and the other two cases do nothing, so idSpecified =
                // true on a message that already has an id keeps that id.
                if (value == (this._id == null))
                {
                    // Turning presence on stores whatever the getter returns, which for an unset
                    // field is the default. On a new message, idSpecified = true stores
                    // (int)kMessageScene_Movement_CS.
                    updated = !value ? null : new int?((int) this.id);
                    this._id = updated;
                }
            }
        }

        /// <summary>
        /// protobuf-net matches ShouldSerializeid to the id member by name and skips field 1 when
        /// it returns false. Being private does not stop that match.
        /// </summary>
        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        /// <summary>
        /// After this, idSpecified is false and the id getter reports the class default again.
        /// </summary>
        private void Resetid()
        {
            this.idSpecified = false;
        }

        /// <summary>
        /// Nested message with no Specified flag: null means absent and nothing is written for
        /// field 2.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="moves", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public EntityMove moves
        {
            get
            {
                return this._moves;
            }
            set
            {
                this._moves = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="logs", DataFormat=DataFormat.Default)]
        public string logs
        {
            get
            {
                // Returns an empty string when unset, so an empty result can mean either an unset
                // field or one explicitly set to empty; logsSpecified tells the two apart.
                return (this._logs ?? string.Empty);
            }
            set
            {
                this._logs = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool logsSpecified
        {
            get
            {
                return (this._logs != null);
            }
            set
            {
                if (value == (this._logs == null))
                {
                    // Turning presence on while null assigns this.logs, which is string.Empty at
                    // that moment, so the field becomes present with an empty value. Turning it
                    // off sets null.
                    this._logs = !value ? null : this.logs;
                }
            }
        }

        private bool ShouldSerializelogs()
        {
            return this.logsSpecified;
        }

        private void Resetlogs()
        {
            this.logsSpecified = false;
        }
    }

    /// <summary>
    /// Batch of movement messages. It has no msgIdentifity constant; its id defaults to
    /// kMessageScene_BattleFrameRecord_S.
    /// </summary>
    [ProtoContract(Name="MessageBattleFrameRecordNoti"), Serializable]
    public class MessageBattleFrameRecordNoti : IExtensible
    {
        /// <summary>
        /// Kept as a nullable kScene rather than int?, but presence and defaulting follow the same
        /// rules as the int-backed id fields.
        /// </summary>
        private com.bridano.v2.scene.kScene? _id;
        private IExtension extensionObject;
        /// <summary>
        /// Created once with the object and never replaced. Callers add to or clear this instance,
        /// and the serializer fills it in place on read.
        /// </summary>
        private readonly List<MessageEntityMove> _entity_moves = new List<MessageEntityMove>();

        public MessageBattleFrameRecordNoti()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                com.bridano.v2.scene.kScene? stored = this._id;
                // Unset falls back to kMessageScene_BattleFrameRecord_S, so this class's default
                // differs from its own elements' defaults.
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_BattleFrameRecord_S : stored.GetValueOrDefault());
            }
            set
            {
                this._id = new com.bridano.v2.scene.kScene?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                com.bridano.v2.scene.kScene? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                com.bridano.v2.scene.kScene? updated;
                // Same guard as the other Specified setters: only a change between present and
                // absent does anything.
                if (value == (this._id == null))
                {
                    if (value)
                    {
                        updated = new com.bridano.v2.scene.kScene?(this.id);
                    }
                    else
                    {
                        updated = null;
                    }
                    this._id = updated;
                }
            }
        }

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        /// <summary>
        /// Repeated field 2 with each element encoded as a nested MessageEntityMove. Each element
        /// keeps its own optional id, logs and extension data. An empty list writes nothing for
        /// this field.
        /// </summary>
        [ProtoMember(2, Name="entity_moves", DataFormat=DataFormat.Default)]
        public List<MessageEntityMove> entity_moves => 
            this._entity_moves;
    }

    /// <summary>
    /// Announces one or more players through a list of ScenePlayerInfo, with a required
    /// enter_copyid and an optional new_coming value.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageAddPlayer")]
    public class MessageAddPlayer : IExtensible
    {
        /// <summary>
        /// Integer form of kMessageScene_AddPlayer_S, matching the id getter's fallback.
        /// </summary>
        public const int msgIdentifity = (int)com.bridano.v2.scene.kScene.kMessageScene_AddPlayer_S;
        private int? _id;
        /// <summary>
        /// Plain int because field 3 is required. There is no absent state; an untouched message
        /// holds 0.
        /// </summary>
        private int _enter_copyid;
        private int? _new_coming;
        private IExtension extensionObject;
        /// <summary>
        /// Read-only list filled in place; each entry becomes one occurrence of repeated field 2.
        /// </summary>
        private readonly List<ScenePlayerInfo> _infos = new List<ScenePlayerInfo>();

        public MessageAddPlayer()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                // Declared before id here, but the same presence-toggle rule holds as in the
                // classes above.
                if (value == (this._id == null))
                {
                    if (value)
                    {
                        // On a new message this stores (int)kMessageScene_AddPlayer_S, the value
                        // the getter was already reporting.
                        updated = new int?((int) this.id);
                    }
                    else
                    {
                        updated = null;
                    }
                    this._id = updated;
                }
            }
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_AddPlayer_S : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                this._id = new int?((int) value);
            }
        }

        [ProtoMember(2, Name="infos", DataFormat=DataFormat.Default)]
        public List<ScenePlayerInfo> infos => 
            this._infos;

        /// <summary>
        /// IsRequired = true means it is written on every serialization, including when it is 0. No
        /// ShouldSerialize or Specified pair exists for it.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="enter_copyid", DataFormat=DataFormat.TwosComplement)]
        public int enter_copyid
        {
            get
            {
                return this._enter_copyid;
            }
            set
            {
                this._enter_copyid = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="new_coming", DataFormat=DataFormat.TwosComplement)]
        public int new_coming
        {
            get
            {
                int? stored = this._new_coming;
                // Unset reads as 0, the same as an explicit 0. Check new_comingSpecified when the
                // difference matters.
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._new_coming = new int?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool new_comingSpecified
        {
            get
            {
                int? stored = this._new_coming;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._new_coming == null))
                {
                    // Turning presence on while absent stores 0, the getter's fallback.
                    updated = !value ? null : new int?(this.new_coming);
                    this._new_coming = updated;
                }
            }
        }

        /// <summary>
        /// Each optional member here has its own ShouldSerialize/Reset pair; enter_copyid and infos
        /// have none because they do not go through the optional-field check.
        /// </summary>
        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        private bool ShouldSerializenew_coming()
        {
            return this.new_comingSpecified;
        }

        private void Resetnew_coming()
        {
            this.new_comingSpecified = false;
        }
    }

    /// <summary>
    /// Same shape as MessageAddPlayer but with SceneNpcInfo entries and no further fields.
    /// </summary>
    [ProtoContract(Name="MessageAddNpc"), Serializable]
    public class MessageAddNpc : IExtensible
    {
        public const int msgIdentifity = (int)com.bridano.v2.scene.kScene.kMessageScene_AddNpc_S;
        private int? _id;
        private IExtension extensionObject;
        /// <summary>
        /// Read-only list of NPC entries; each becomes one occurrence of repeated field 2.
        /// </summary>
        private readonly List<SceneNpcInfo> _infos = new List<SceneNpcInfo>();

        public MessageAddNpc()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._id == null))
                {
                    if (value)
                    {
                        // Stores (int)kMessageScene_AddNpc_S when the field was unset.
                        updated = new int?((int) this.id);
                    }
                    else
                    {
                        updated = null;
                    }
                    this._id = updated;
                }
            }
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_AddNpc_S : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                this._id = new int?((int) value);
            }
        }

        [ProtoMember(2, Name="infos", DataFormat=DataFormat.Default)]
        public List<SceneNpcInfo> infos => 
            this._infos;

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Names the entity to remove by two optional ints, entity_type and entity_id, each defaulting
    /// to 0 when unset.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageRemoveEntity")]
    public class MessageRemoveEntity : IExtensible
    {
        public const int msgIdentifity = (int)com.bridano.v2.scene.kScene.kMessageScene_RemoveEntity_S;
        private int? _id;
        /// <summary>
        /// Both identifiers are nullable, so a message can carry either one, both or neither.
        /// Nothing here requires them to be set.
        /// </summary>
        private int? _entity_type;
        private int? _entity_id;
        private IExtension extensionObject;

        public MessageRemoveEntity()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_RemoveEntity_S : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                this._id = new int?((int) value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._id == null))
                {
                    if (value)
                    {
                        updated = new int?((int) this.id);
                    }
                    else
                    {
                        updated = null;
                    }
                    this._id = updated;
                }
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool entity_typeSpecified
        {
            get
            {
                int? stored = this._entity_type;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._entity_type == null))
                {
                    // Turning presence on while absent stores 0, which will then be written
                    // explicitly.
                    updated = !value ? null : new int?(this.entity_type);
                    this._entity_type = updated;
                }
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool entity_idSpecified
        {
            get
            {
                int? stored = this._entity_id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._entity_id == null))
                {
                    // Same rule for entity_id: presence set from absent stores 0.
                    updated = !value ? null : new int?(this.entity_id);
                    this._entity_id = updated;
                }
            }
        }

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        [ProtoMember(2, IsRequired=false, Name="entity_type", DataFormat=DataFormat.TwosComplement)]
        public int entity_type
        {
            get
            {
                int? stored = this._entity_type;
                // Returns 0 both when unset and when set to 0. Only entity_typeSpecified
                // distinguishes them.
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._entity_type = new int?(value);
            }
        }

        [ProtoMember(3, IsRequired=false, Name="entity_id", DataFormat=DataFormat.TwosComplement)]
        public int entity_id
        {
            get
            {
                int? stored = this._entity_id;
                // Same fallback to 0; use entity_idSpecified to see whether a value was sent.
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._entity_id = new int?(value);
            }
        }

        private bool ShouldSerializeentity_type()
        {
            return this.entity_typeSpecified;
        }

        private void Resetentity_type()
        {
            this.entity_typeSpecified = false;
        }

        private bool ShouldSerializeentity_id()
        {
            return this.entity_idSpecified;
        }

        private void Resetentity_id()
        {
            this.entity_idSpecified = false;
        }
    }

    /// <summary>
    /// Carries an optional scene id alongside the message id.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageEnterScene")]
    public class MessageEnterScene : IExtensible
    {
        /// <summary>
        /// Integer form of kMessageScene_EnterScene_C, matching the id getter's fallback.
        /// </summary>
        public const int msgIdentifity = (int)com.bridano.v2.scene.kScene.kMessageScene_EnterScene_C;
        private int? _id;
        private int? _sceneid;
        private IExtension extensionObject;

        public MessageEnterScene()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_EnterScene_C : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                this._id = new int?((int) value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._id == null))
                {
                    if (value)
                    {
                        updated = new int?((int) this.id);
                    }
                    else
                    {
                        updated = null;
                    }
                    this._id = updated;
                }
            }
        }

        [ProtoMember(2, IsRequired=false, Name="sceneid", DataFormat=DataFormat.TwosComplement)]
        public int sceneid
        {
            get
            {
                int? stored = this._sceneid;
                // Unset reads as 0, so a scene id of 0 and a missing scene id look the same
                // through this getter.
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._sceneid = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool sceneidSpecified
        {
            get
            {
                int? stored = this._sceneid;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._sceneid == null))
                {
                    // Presence on from absent stores 0, which is then written as an explicit
                    // field.
                    updated = !value ? null : new int?(this.sceneid);
                    this._sceneid = updated;
                }
            }
        }

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        private bool ShouldSerializesceneid()
        {
            return this.sceneidSpecified;
        }

        private void Resetsceneid()
        {
            this.sceneidSpecified = false;
        }
    }

    /// <summary>
    /// Carries HP data in four repeated fields plus the optional id. It has no msgIdentifity
    /// constant; its id defaults to kMessageScene_FightPlayerHPNoti_S.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageFightPlayerHPNoti")]
    public class MessageFightPlayerHPNoti : IExtensible
    {
        private int? _id;
        private IExtension extensionObject;
        /// <summary>
        /// Nothing in this class ties the lengths of the four lists together. Any pairing by index
        /// is up to the code that fills and reads them.
        /// </summary>
        private readonly List<int> _roleid_list = new List<int>();
        private readonly List<int> _hp_list = new List<int>();
        /// <summary>
        /// Booleans use DataFormat.Default, which in protobuf is a varint holding 0 or 1 for each
        /// entry.
        /// </summary>
        private readonly List<bool> _critical = new List<bool>();
        private readonly List<int> _hp_full_list = new List<int>();

        public MessageFightPlayerHPNoti()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                // Unset falls back to kMessageScene_FightPlayerHPNoti_S.
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_FightPlayerHPNoti_S : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                this._id = new int?((int) value);
            }
        }

        /// <summary>
        /// TwosComplement is the plain protobuf int32 varint. Small non-negative values take one or
        /// two bytes, while any negative value takes ten.
        /// </summary>
        [ProtoMember(2, Name="roleid_list", DataFormat=DataFormat.TwosComplement)]
        public List<int> roleid_list =>
            this._roleid_list;

        [ProtoMember(3, Name="hp_list", DataFormat=DataFormat.TwosComplement)]
        public List<int> hp_list =>
            this._hp_list;

        [ProtoMember(4, Name="critical", DataFormat=DataFormat.Default)]
        public List<bool> critical =>
            this._critical;

        [ProtoMember(5, Name="hp_full_list", DataFormat=DataFormat.TwosComplement)]
        public List<int> hp_full_list =>
            this._hp_full_list;

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._id == null))
                {
                    if (value)
                    {
                        updated = new int?((int) this.id);
                    }
                    else
                    {
                        updated = null;
                    }
                    this._id = updated;
                }
            }
        }

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Holds an attack record: optional attacker, attacker_hp, skill and frame ints, plus repeated
    /// lists for the affected targets and critical flags. There is no msgIdentifity constant here.
    /// </summary>
    [ProtoContract(Name="MessageFightPlayerRestHPRequest"), Serializable]
    public class MessageFightPlayerRestHPRequest : IExtensible
    {
        private int? _id;
        /// <summary>
        /// Each of these four is nullable and defaults to 0 when read unset; its Specified property
        /// reports whether it was set or received.
        /// </summary>
        private int? _attacker;
        private int? _attacker_hp;
        private int? _skill;
        private int? _frame;
        private IExtension extensionObject;
        /// <summary>
        /// Repeated int fields 4 and 5. As with the HP notification, their lengths are not checked
        /// against each other or against critical.
        /// </summary>
        private readonly List<int> _attackeo_list = new List<int>();
        private readonly List<int> _attackeo_hplist = new List<int>();
        private readonly List<bool> _critical = new List<bool>();

        public MessageFightPlayerRestHPRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [Browsable(false), XmlIgnore]
        public bool attackerSpecified
        {
            get
            {
                int? stored = this._attacker;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._attacker == null))
                {
                    // Presence on from absent stores 0. The same pattern repeats for attacker_hp,
                    // skill and frame below.
                    updated = !value ? null : new int?(this.attacker);
                    this._attacker = updated;
                }
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool attacker_hpSpecified
        {
            get
            {
                int? stored = this._attacker_hp;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._attacker_hp == null))
                {
                    updated = !value ? null : new int?(this.attacker_hp);
                    this._attacker_hp = updated;
                }
            }
        }

        [Browsable(false), XmlIgnore]
        public bool skillSpecified
        {
            get
            {
                int? stored = this._skill;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._skill == null))
                {
                    updated = !value ? null : new int?(this.skill);
                    this._skill = updated;
                }
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool frameSpecified
        {
            get
            {
                int? stored = this._frame;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._frame == null))
                {
                    updated = !value ? null : new int?(this.frame);
                    this._frame = updated;
                }
            }
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._id == null))
                {
                    if (value)
                    {
                        // Stores (int)kMessageScene_FightPlayerRestHPRequest_C when the field was
                        // unset.
                        updated = new int?((int) this.id);
                    }
                    else
                    {
                        updated = null;
                    }
                    this._id = updated;
                }
            }
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                // Unset falls back to kMessageScene_FightPlayerRestHPRequest_C.
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_FightPlayerRestHPRequest_C : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                this._id = new int?((int) value);
            }
        }

        [ProtoMember(2, IsRequired=false, Name="attacker", DataFormat=DataFormat.TwosComplement)]
        public int attacker
        {
            get
            {
                int? stored = this._attacker;
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._attacker = new int?(value);
            }
        }

        [ProtoMember(3, IsRequired=false, Name="attacker_hp", DataFormat=DataFormat.TwosComplement)]
        public int attacker_hp
        {
            get
            {
                int? stored = this._attacker_hp;
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._attacker_hp = new int?(value);
            }
        }

        [ProtoMember(4, Name="attackeo_list", DataFormat=DataFormat.TwosComplement)]
        public List<int> attackeo_list =>
            this._attackeo_list;

        [ProtoMember(5, Name="attackeo_hplist", DataFormat=DataFormat.TwosComplement)]
        public List<int> attackeo_hplist =>
            this._attackeo_hplist;

        [ProtoMember(6, IsRequired=false, Name="skill", DataFormat=DataFormat.TwosComplement)]
        public int skill
        {
            get
            {
                int? stored = this._skill;
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._skill = new int?(value);
            }
        }

        [ProtoMember(7, IsRequired=false, Name="frame", DataFormat=DataFormat.TwosComplement)]
        public int frame
        {
            get
            {
                int? stored = this._frame;
                // Unset reads as 0, so frame 0 and a missing frame look alike; frameSpecified
                // separates them.
                return (!stored.HasValue ? 0 : stored.GetValueOrDefault());
            }
            set
            {
                this._frame = new int?(value);
            }
        }

        /// <summary>
        /// Field numbers, not member order in the class, identify fields on the wire. Changing a
        /// number breaks compatibility with peers using the old numbering.
        /// </summary>
        [ProtoMember(8, Name="critical", DataFormat=DataFormat.Default)]
        public List<bool> critical =>
            this._critical;

        /// <summary>
        /// One ShouldSerialize/Reset pair per optional scalar. The three lists have none; an empty
        /// list simply writes no entries.
        /// </summary>
        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        private bool ShouldSerializeattacker()
        {
            return this.attackerSpecified;
        }

        private void Resetattacker()
        {
            this.attackerSpecified = false;
        }

        private bool ShouldSerializeattacker_hp()
        {
            return this.attacker_hpSpecified;
        }

        private void Resetattacker_hp()
        {
            this.attacker_hpSpecified = false;
        }

        private bool ShouldSerializeskill()
        {
            return this.skillSpecified;
        }

        private void Resetskill()
        {
            this.skillSpecified = false;
        }

        private bool ShouldSerializeframe()
        {
            return this.frameSpecified;
        }

        private void Resetframe()
        {
            this.frameSpecified = false;
        }
    }

    /// <summary>
    /// Sends two required ints, opt and regiontype, together with the optional id.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageCityRegionOpt")]
    public class MessageCityRegionOpt : IExtensible
    {
        private int? _id;
        /// <summary>
        /// Plain ints because both fields are required; a new message holds 0 for each and writes
        /// it.
        /// </summary>
        private int _opt;
        private int _regiontype;
        private IExtension extensionObject;

        public MessageCityRegionOpt()
        {
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get
            {
                int? stored = this._id;
                return stored.HasValue;
            }
            set
            {
                int? updated;
                if (value == (this._id == null))
                {
                    // Presence on from absent stores (int)kMessageScene_CityRegionOpt_C.
                    updated = !value ? null : new int?((int) this.id);
                    this._id = updated;
                }
            }
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public com.bridano.v2.scene.kScene id
        {
            get
            {
                int? stored = this._id;
                // Unset falls back to kMessageScene_CityRegionOpt_C.
                return (!stored.HasValue ? com.bridano.v2.scene.kScene.kMessageScene_CityRegionOpt_C : ((com.bridano.v2.scene.kScene) stored.GetValueOrDefault()));
            }
            set
            {
                this._id = new int?((int) value);
            }
        }

        /// <summary>
        /// Required, so it is written on every serialization even when 0, with no Specified or
        /// ShouldSerialize check.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="opt", DataFormat=DataFormat.TwosComplement)]
        public int opt
        {
            get
            {
                return this._opt;
            }
            set
            {
                this._opt = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="regiontype", DataFormat=DataFormat.TwosComplement)]
        public int regiontype
        {
            get
            {
                return this._regiontype;
            }
            set
            {
                this._regiontype = value;
            }
        }

        /// <summary>
        /// Declared after the properties here, but it works like the other classes: unknown fields
        /// are kept in extensionObject, which is created only on request.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        /// <summary>
        /// Clears id presence; it has no effect on opt or regiontype, which are always written.
        /// </summary>
        private void Resetid()
        {
            this.idSpecified = false;
        }
    }
}
