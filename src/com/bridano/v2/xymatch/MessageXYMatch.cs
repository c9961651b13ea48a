/*
 * Defines protobuf-net message contracts for the XY match feature: gamble entries, champion
 * entries, fight records grouped under a node, and request and notification messages that carry a
 * kXYMatch id, round state and per-player lists. Every scalar field follows one pattern. A
 * nullable backing field records presence, and the public property reads a default when the field
 * is absent. A Specified property exposes and toggles that presence, and the ShouldSerialize and
 * Reset methods let the serializer and component-model tooling skip or clear the field. Repeated
 * fields are getter-only lists created with the object, so decoding fills them in place. Each
 * class also keeps an extension object, so fields it does not declare survive a decode and
 * re-encode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.xymatch
{
    /// <summary>
    /// The contract name and the ProtoMember numbers form the wire format shared with the other
    /// side. Renumbering a member breaks decoding of existing data even if the property name stays
    /// the same.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientXYMatchGambleInfo")]
    public class ClientXYMatchGambleInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means the field was absent on the wire or never assigned. The index getter reads 0
        /// both in that case and when 0 was explicitly set, so check indexSpecified to tell the two
        /// apart.
        /// </summary>
        private int? _index;

        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative value takes ten bytes on
        /// the wire. Changing the format would alter the encoding that peers expect.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get => _index ?? default(int);
            // Any assignment, including 0, marks the field present so that it will be written.
            set => _index = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool indexSpecified
        {
            // Presence comes only from the backing field, so there is no separate flag that could
            // drift out of sync with the value.
            get => _index != null;
            set
            {
                // This only acts when the requested state differs from the current one. On a fresh
                // object, indexSpecified = true stores the default 0, which is then written.
                // Setting true again while 3 is stored keeps 3. Setting false puts the field back
                // to null.
                if (value == (_index == null))
                    _index = value ? this.index : (int?)null;
            }
        }

        /// <summary>
        /// protobuf-net finds this method by its naming convention to decide whether to write field
        /// 1. Being private does not hide it from reflection.
        /// </summary>
        private bool ShouldSerializeindex() => indexSpecified;
        /// <summary>
        /// This clears through indexSpecified, so the field becomes null (absent) rather than an
        /// explicit 0 that would still be written.
        /// </summary>
        private void Resetindex() => indexSpecified = false;

        private int? _charid;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int charid
        {
            get => _charid ?? default(int);
            set => _charid = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool charidSpecified
        {
            get => _charid != null;
            set
            {
                if (value == (_charid == null))
                    _charid = value ? this.charid : (int?)null;
            }
        }

        private bool ShouldSerializecharid() => charidSpecified;
        private void Resetcharid() => charidSpecified = false;

        private int? _nodeid;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"nodeid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nodeid
        {
            get => _nodeid ?? default(int);
            set => _nodeid = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nodeidSpecified
        {
            get => _nodeid != null;
            set
            {
                if (value == (_nodeid == null))
                    _nodeid = value ? this.nodeid : (int?)null;
            }
        }

        private bool ShouldSerializenodeid() => nodeidSpecified;
        private void Resetnodeid() => nodeidSpecified = false;

        /// <summary>
        /// Holds fields read from the wire that this contract does not declare, so re-encoding the
        /// object writes them back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The explicit interface implementation keeps this method off the class's public surface.
        /// With createIfMissing false the result stays null until something has been stored; with
        /// true a store is created on first use.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Uses the same presence pattern as the gamble entry, with three optional ints that read 0
    /// when absent and one optional string.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientXYMatchChampionInfo")]
    public class ClientXYMatchChampionInfo : global::ProtoBuf.IExtensible
    {
        private int? _term;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"term", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int term
        {
            get => _term ?? default(int);
            set => _term = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool termSpecified
        {
            get => _term != null;
            set
            {
                if (value == (_term == null))
                    _term = value ? this.term : (int?)null;
            }
        }

        private bool ShouldSerializeterm() => termSpecified;
        private void Resetterm() => termSpecified = false;

        private int? _charid;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int charid
        {
            get => _charid ?? default(int);
            set => _charid = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool charidSpecified
        {
            get => _charid != null;
            set
            {
                if (value == (_charid == null))
                    _charid = value ? this.charid : (int?)null;
            }
        }

        private bool ShouldSerializecharid() => charidSpecified;
        private void Resetcharid() => charidSpecified = false;

        /// <summary>
        /// For strings, null is the absence marker. The getter's empty string therefore cannot be
        /// told apart from an explicit empty name without checking nameSpecified.
        /// </summary>
        private string _name;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get => _name ?? "";
            // Assigning null here clears presence. The int properties differ: their public setters
            // cannot take null, so they can only be cleared through their Specified property.
            set => _name = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nameSpecified
        {
            get => _name != null;
            set
            {
                if (value == (_name == null))
                    _name = value ? this.name : (string)null;
            }
        }

        private bool ShouldSerializename() => nameSpecified;
        private void Resetname() => nameSpecified = false;

        private int? _modeid;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"modeid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int modeid
        {
            get => _modeid ?? default(int);
            set => _modeid = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool modeidSpecified
        {
            get => _modeid != null;
            set
            {
                if (value == (_modeid == null))
                    _modeid = value ? this.modeid : (int?)null;
            }
        }

        private bool ShouldSerializemodeid() => modeidSpecified;
        private void Resetmodeid() => modeidSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Records one fight outcome as winner and loser ints plus a report name. A record with neither
    /// int set reads as 0 against 0, so the Specified properties are the only way to detect missing
    /// sides.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"XYMatchRecord")]
    public class XYMatchRecord : global::ProtoBuf.IExtensible
    {
        private int? _winner;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int winner
        {
            get => _winner ?? default(int);
            set => _winner = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool winnerSpecified
        {
            get => _winner != null;
            set
            {
                if (value == (_winner == null))
                    _winner = value ? this.winner : (int?)null;
            }
        }

        private bool ShouldSerializewinner() => winnerSpecified;
        private void Resetwinner() => winnerSpecified = false;

        private int? _loser;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"loser", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int loser
        {
            get => _loser ?? default(int);
            set => _loser = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool loserSpecified
        {
            get => _loser != null;
            set
            {
                if (value == (_loser == null))
                    _loser = value ? this.loser : (int?)null;
            }
        }

        private bool ShouldSerializeloser() => loserSpecified;
        private void Resetloser() => loserSpecified = false;

        /// <summary>
        /// reportname follows the string presence rule: null means absent, and the getter
        /// substitutes an empty string.
        /// </summary>
        private string _reportname;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reportname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string reportname
        {
            get => _reportname ?? "";
            set => _reportname = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool reportnameSpecified
        {
            get => _reportname != null;
            set
            {
                // Enabling presence on an absent reportname stores "" rather than leaving it null.
                if (value == (_reportname == null))
                    _reportname = value ? this.reportname : (string)null;
            }
        }

        private bool ShouldSerializereportname() => reportnameSpecified;
        private void Resetreportname() => reportnameSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Groups fight records under one optional indexnode value, with the records carried as
    /// repeated field 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientXYMatchFightResult")]
    public class ClientXYMatchFightResult : global::ProtoBuf.IExtensible
    {
        private int? _indexnode;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"indexnode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int indexnode
        {
            get => _indexnode ?? default(int);
            set => _indexnode = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool indexnodeSpecified
        {
            get => _indexnode != null;
            set
            {
                if (value == (_indexnode == null))
                    _indexnode = value ? this.indexnode : (int?)null;
            }
        }

        /// <summary>
        /// indexnode is written only when set; a message holding only records omits field 1
        /// entirely.
        /// </summary>
        private bool ShouldSerializeindexnode() => indexnodeSpecified;
        private void Resetindexnode() => indexnodeSpecified = false;

        /// <summary>
        /// The list is readonly and created at construction, so fightrecord is never null and
        /// cannot be replaced. Callers add or clear items instead.
        /// </summary>
        private readonly List<XYMatchRecord> _fightrecord = new List<XYMatchRecord>();
        /// <summary>
        /// There is no IsRequired or Specified pair here: an empty list simply writes nothing.
        /// Decoding into an existing instance appends to what the list already holds, so clear it
        /// first when reusing an object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"fightrecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<XYMatchRecord> fightrecord => _fightrecord;

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries only its message id, so an empty body still decodes into a usable request.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageGetXYMatchBaseInfo")]
    public class MessageGetXYMatchBaseInfo : global::ProtoBuf.IExtensible
    {
        private kXYMatch? _id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kXYMatch id
        {
            // Because of this fallback, id reads as this message's own member even when never set.
            // idSpecified still stays false, though, and the id is then not written. Set id, or
            // set idSpecified to true, if the receiver needs it on the wire.
            get => _id ?? kXYMatch.kMessageXyMatch_GetXYMatchBaseInfo_C;
            set => _id = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get => _id != null;
            set
            {
                if (value == (_id == null))
                    _id = value ? this.id : (kXYMatch?)null;
            }
        }

        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Notification holding an id plus round, substate, countdown, fightcount and nextmatch. Every
    /// field is optional, and each one reads its own default when absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageXYMatchBaseInfoNoti")]
    public class MessageXYMatchBaseInfoNoti : global::ProtoBuf.IExtensible
    {
        private kXYMatch? _id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kXYMatch id
        {
            // The fallback is the notification's own kXYMatch member, which differs from the
            // request's, so each message type still reports its identity when field 1 is missing.
            get => _id ?? kXYMatch.kMessageXyMatch_XYMatchBaseInfoNoti_S;
            set => _id = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get => _id != null;
            set
            {
                if (value == (_id == null))
                    _id = value ? this.id : (kXYMatch?)null;
            }
        }

        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        private kXYMatchRound? _round;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kXYMatchRound round
        {
            // An absent round reads as enmXYMatchRound_None, so an unset round and an explicit
            // None look the same unless roundSpecified is checked.
            get => _round ?? kXYMatchRound.enmXYMatchRound_None;
            set => _round = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool roundSpecified
        {
            get => _round != null;
            set
            {
                if (value == (_round == null))
                    _round = value ? this.round : (kXYMatchRound?)null;
            }
        }

        private bool ShouldSerializeround() => roundSpecified;
        private void Resetround() => roundSpecified = false;

        private kXYMatchSubState? _substate;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"substate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kXYMatchSubState substate
        {
            // An absent substate reads as enmXYMatchSubState_Gamble rather than a neutral member.
            // Through this getter, a message without field 3 is indistinguishable from one
            // explicitly in that substate.
            get => _substate ?? kXYMatchSubState.enmXYMatchSubState_Gamble;
            set => _substate = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool substateSpecified
        {
            get => _substate != null;
            set
            {
                if (value == (_substate == null))
                    _substate = value ? this.substate : (kXYMatchSubState?)null;
            }
        }

        private bool ShouldSerializesubstate() => substateSpecified;
        private void Resetsubstate() => substateSpecified = false;

        private int? _countdown;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"countdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int countdown
        {
            // An absent countdown reads as 0; use countdownSpecified to tell a missing value from
            // a real zero.
            get => _countdown ?? default(int);
            set => _countdown = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool countdownSpecified
        {
            get => _countdown != null;
            set
            {
                if (value == (_countdown == null))
                    _countdown = value ? this.countdown : (int?)null;
            }
        }

        private bool ShouldSerializecountdown() => countdownSpecified;
        private void Resetcountdown() => countdownSpecified = false;

        private int? _fightcount;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"fightcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int fightcount
        {
            // fightcount and nextmatch share the same rule: absent reads as 0, and any assignment,
            // zero included, gets written.
            get => _fightcount ?? default(int);
            set => _fightcount = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fightcountSpecified
        {
            get => _fightcount != null;
            set
            {
                if (value == (_fightcount == null))
                    _fightcount = value ? this.fightcount : (int?)null;
            }
        }

        private bool ShouldSerializefightcount() => fightcountSpecified;
        private void Resetfightcount() => fightcountSpecified = false;

        private int? _nextmatch;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"nextmatch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nextmatch
        {
            get => _nextmatch ?? default(int);
            set => _nextmatch = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nextmatchSpecified
        {
            get => _nextmatch != null;
            set
            {
                if (value == (_nextmatch == null))
                    _nextmatch = value ? this.nextmatch : (int?)null;
            }
        }

        private bool ShouldSerializenextmatch() => nextmatchSpecified;
        private void Resetnextmatch() => nextmatchSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A request that carries only its id, like the base-info request, with its own fallback member
    /// when unset.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageGetMyXYMatchInfo")]
    public class MessageGetMyXYMatchInfo : global::ProtoBuf.IExtensible
    {
        private kXYMatch? _id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kXYMatch id
        {
            // The fallback keeps id meaningful after decoding an empty body, but the id is written
            // only once it has been assigned or enabled.
            get => _id ?? kXYMatch.kMessageXyMatch_GetMyXYMatchInfo_C;
            set => _id = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get => _id != null;
            set
            {
                if (value == (_id == null))
                    _id = value ? this.id : (kXYMatch?)null;
            }
        }

        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Notification carrying a list of gamble entries plus one optional applystatus int.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageMyXYMatchInfoNoti")]
    public class MessageMyXYMatchInfoNoti : global::ProtoBuf.IExtensible
    {
        private kXYMatch? _id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kXYMatch id
        {
            // When field 1 is absent, the id reads as this notification's own member.
            get => _id ?? kXYMatch.kMessageXyMatch_MyXYMatchInfoNoti_S;
            set => _id = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get => _id != null;
            set
            {
                if (value == (_id == null))
                    _id = value ? this.id : (kXYMatch?)null;
            }
        }

        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        /// <summary>
        /// Follows the same in-place list rule as fightrecord: never null, appended to on decode,
        /// and written as one field-2 entry per element in list order.
        /// </summary>
        private readonly List<ClientXYMatchGambleInfo> _gamblelist = new List<ClientXYMatchGambleInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"gamblelist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientXYMatchGambleInfo> gamblelist => _gamblelist;

        private int? _applystatus;

        /// <summary>
        /// applystatus is a plain int that reads 0 when absent; applystatusSpecified separates "not
        /// sent" from an explicit 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"applystatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int applystatus
        {
            get => _applystatus ?? default(int);
            set => _applystatus = value;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool applystatusSpecified
        {
            get => _applystatus != null;
            set
            {
                if (value == (_applystatus == null))
                    _applystatus = value ? this.applystatus : (int?)null;
            }
        }

        private bool ShouldSerializeapplystatus() => applystatusSpecified;
        private void Resetapplystatus() => applystatusSpecified = false;

        /// <summary>
        /// Unknown fields from a newer peer are kept here, so forwarding this message re-emits them
        /// unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
