/*
 * Declares seven protobuf-net message contracts for login, payment and attribute requests, each a
 * flat set of get/set properties with no logic beyond defaults. Every class starts with an
 * optional tag-1 id of type kGmPhp whose getter falls back to a class-specific constant when
 * unset. In each class, idSpecified, ShouldSerializeid and Resetid read or toggle the one nullable
 * field that decides whether tag 1 is written. All other tags are required except errormessage in
 * MessagePhpSdkVivo_PayPushRequest, which uses the same null-means-absent pattern.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gm
{
    /// <summary>
    /// A login message that carries a result code at tag 2 and an openid at tag 3, with the id
    /// defaulting to kMessagePhpSdkVivo_Login_C. Both tags are required, yet the openid getter
    /// returns the raw field, so an unassigned openid reads as null rather than as an empty string.
    /// </summary>
    [Serializable, ProtoContract(Name="MessagePhpSdkVivo_LoginRequest")]
    public class MessagePhpSdkVivo_LoginRequest : IExtensible
    {
        private kGmPhp? _id;
        private int _retcode;
        private string _openid;
        /// <summary>
        /// This holds tags that the contract does not declare. protobuf-net stores unknown fields
        /// here when reading, so they can be written back out.
        /// </summary>
        private IExtension extensionObject;

        public MessagePhpSdkVivo_LoginRequest()
        {
        }

        /// <summary>
        /// protobuf-net calls this to fetch or create the extension store;
        /// Extensible.GetExtensionObject creates the object only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// DataFormat.TwosComplement writes the enum's integer value as a plain varint, so a
        /// negative value would take ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                return (this._id ?? kGmPhp.kMessagePhpSdkVivo_Login_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get
            {
                return this._id.HasValue;
            }
            set
            {
                // The setter acts only on a real change. Setting true on an unset id copies the
                // fallback constant into _id, which makes ShouldSerializeid return true. Setting
                // false clears the field. Setting the state it already has keeps an explicitly
                // assigned id intact.
                if (value == !this._id.HasValue)
                {
                    this._id = value ? ((kGmPhp?) this.id) : null;
                }
            }
        }

        /// <summary>
        /// Both serializers and component-model tooling find this method by its name,
        /// ShouldSerialize plus the member name, so the spelling must match the property.
        /// </summary>
        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        /// <summary>
        /// Resetid puts the id back to the unset state, so the getter returns the fallback constant
        /// again and tag 1 is skipped.
        /// </summary>
        private void Resetid()
        {
            this.idSpecified = false;
        }

        /// <summary>
        /// Because this tag is required, a retcode of 0 on a fresh instance is still written to the
        /// wire.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get
            {
                return this._retcode;
            }
            set
            {
                this._retcode = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="openid", DataFormat=DataFormat.Default)]
        public string openid
        {
            get
            {
                return this._openid;
            }
            set
            {
                this._openid = value;
            }
        }
    }

    /// <summary>
    /// A payment push carrying a character id, a result, two order strings, an amount, a signature,
    /// an access key and an optional error message, with the id defaulting to
    /// kMessagePhpSdkVivo_PayPush_C. The properties are declared out of tag order (5, 8, 4, …).
    /// Only the ProtoMember numbers fix each wire field, so reordering properties is harmless,
    /// while renumbering a tag changes what the other side decodes.
    /// </summary>
    [Serializable, ProtoContract(Name="MessagePhpSdkVivo_PayPushRequest")]
    public class MessagePhpSdkVivo_PayPushRequest : IExtensible
    {
        private kGmPhp? _id;
        private int _charid;
        private int _ret;
        /// <summary>
        /// The order field maps to tag 4 and ordernum to tag 5; they are separate strings with no
        /// link enforced between them.
        /// </summary>
        private string _order;
        private string _ordernum;
        private int _amount;
        private string _signature;
        private string _accesskey;
        /// <summary>
        /// This stays null until assigned. Null is what marks tag 9 as absent, because the
        /// errormessage getter turns null into an empty string for readers.
        /// </summary>
        private string _errormessage;
        private IExtension extensionObject;

        public MessagePhpSdkVivo_PayPushRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A required string tag whose getter returns the raw field; if it is never assigned,
        /// readers get null.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="ordernum", DataFormat=DataFormat.Default)]
        public string ordernum
        {
            get
            {
                return this._ordernum;
            }
            set
            {
                this._ordernum = value;
            }
        }

        [ProtoMember(8, IsRequired=true, Name="accesskey", DataFormat=DataFormat.Default)]
        public string accesskey
        {
            get
            {
                return this._accesskey;
            }
            set
            {
                this._accesskey = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="order", DataFormat=DataFormat.Default)]
        public string order
        {
            get
            {
                return this._order;
            }
            set
            {
                this._order = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                return this._id.HasValue;
            }
            set
            {
                // When switched on, this copies kMessagePhpSdkVivo_PayPush_C into _id. For
                // example, on a fresh instance, idSpecified = true makes id and _id both hold that
                // constant, and tag 1 is then serialized.
                if (value == !this._id.HasValue)
                {
                    this._id = value ? ((kGmPhp?) this.id) : null;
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
        /// The amount is a signed 32-bit value with no unit or range check here, so any int
        /// assigned is sent unchanged.
        /// </summary>
        [ProtoMember(6, IsRequired=true, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public int amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="ret", DataFormat=DataFormat.TwosComplement)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        /// <summary>
        /// Because the getter returns string.Empty for an unset message, callers cannot use this
        /// property to test presence; errormessageSpecified tells the two cases apart.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="errormessage", DataFormat=DataFormat.Default)]
        public string errormessage
        {
            get
            {
                return (this._errormessage ?? string.Empty);
            }
            set
            {
                this._errormessage = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool errormessageSpecified
        {
            get
            {
                return (this._errormessage != null);
            }
            set
            {
                // This toggles presence only on change. Setting true from null stores an empty
                // string, so tag 9 is written empty. Setting false nulls the field and discards
                // the text. For example, after assigning "x" and then setting false, errormessage
                // reads "" and nothing is written for tag 9.
                if (value == (this._errormessage == null))
                {
                    this._errormessage = value ? this.errormessage : null;
                }
            }
        }

        /// <summary>
        /// Found by name, like the id variant, so it must keep this exact spelling; it defers
        /// entirely to errormessageSpecified.
        /// </summary>
        private bool ShouldSerializeerrormessage()
        {
            return this.errormessageSpecified;
        }

        /// <summary>
        /// Reseterrormessage returns the message to null through errormessageSpecified, restoring
        /// the unset state.
        /// </summary>
        private void Reseterrormessage()
        {
            this.errormessageSpecified = false;
        }

        [ProtoMember(2, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
        public int charid
        {
            get
            {
                return this._charid;
            }
            set
            {
                this._charid = value;
            }
        }

        /// <summary>
        /// This falls back to kMessagePhpSdkVivo_PayPush_C when _id is null, and that fallback is
        /// the value idSpecified = true copies into the field.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                return (this._id ?? kGmPhp.kMessagePhpSdkVivo_PayPush_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
            }
        }

        [ProtoMember(7, IsRequired=true, Name="signature", DataFormat=DataFormat.Default)]
        public string signature
        {
            get
            {
                return this._signature;
            }
            set
            {
                this._signature = value;
            }
        }
    }

    /// <summary>
    /// A payment result with eleven required members after the optional id, at tags 2 through 12.
    /// They cover the result code and message, signature, app id, account, two order strings,
    /// amount, extra info, pay time and character id. Every string member returns its raw field, so
    /// any left unassigned reads as null.
    /// </summary>
    [Serializable, ProtoContract(Name="MessagePhpSdkVivo_PayResultRequest")]
    public class MessagePhpSdkVivo_PayResultRequest : IExtensible
    {
        private kGmPhp? _id;
        private int _ret;
        private string _retMsg;
        private string _signature;
        private string _appId;
        private string _account;
        private string _order;
        private string _ordernum;
        private int _amount;
        private string _extinfo;
        /// <summary>
        /// The pay time is held as a string here, whereas the common pay and add-attribute messages
        /// hold paytime as an int, so values cannot be assigned directly between them.
        /// </summary>
        private string _payTime;
        private int _charid;
        private IExtension extensionObject;

        public MessagePhpSdkVivo_PayResultRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                // When unset, this returns kMessagePhpSdkVivo_PayResult_C, so a missing tag 1
                // still yields that constant and not the enum's zero value.
                return (this._id ?? kGmPhp.kMessagePhpSdkVivo_PayResult_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                return this._id.HasValue;
            }
            set
            {
                if (value == !this._id.HasValue)
                {
                    this._id = value ? ((kGmPhp?) this.id) : null;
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
        /// This charid is the highest tag, 12, though it is declared first among the public
        /// members. Tag numbers must stay unique within the class, so any new member needs a number
        /// not yet used here.
        /// </summary>
        [ProtoMember(12, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
        public int charid
        {
            get
            {
                return this._charid;
            }
            set
            {
                this._charid = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="appId", DataFormat=DataFormat.Default)]
        public string appId
        {
            get
            {
                return this._appId;
            }
            set
            {
                this._appId = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="signature", DataFormat=DataFormat.Default)]
        public string signature
        {
            get
            {
                return this._signature;
            }
            set
            {
                this._signature = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="retMsg", DataFormat=DataFormat.Default)]
        public string retMsg
        {
            get
            {
                return this._retMsg;
            }
            set
            {
                this._retMsg = value;
            }
        }

        [ProtoMember(10, IsRequired=true, Name="extinfo", DataFormat=DataFormat.Default)]
        public string extinfo
        {
            get
            {
                return this._extinfo;
            }
            set
            {
                this._extinfo = value;
            }
        }

        [ProtoMember(8, IsRequired=true, Name="ordernum", DataFormat=DataFormat.Default)]
        public string ordernum
        {
            get
            {
                return this._ordernum;
            }
            set
            {
                this._ordernum = value;
            }
        }

        /// <summary>
        /// The amount is a required int, so an unassigned amount is sent as 0, which the message
        /// itself does not distinguish from a real zero.
        /// </summary>
        [ProtoMember(9, IsRequired=true, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public int amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
            }
        }

        [ProtoMember(7, IsRequired=true, Name="order", DataFormat=DataFormat.Default)]
        public string order
        {
            get
            {
                return this._order;
            }
            set
            {
                this._order = value;
            }
        }

        [ProtoMember(11, IsRequired=true, Name="payTime", DataFormat=DataFormat.Default)]
        public string payTime
        {
            get
            {
                return this._payTime;
            }
            set
            {
                this._payTime = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="account", DataFormat=DataFormat.Default)]
        public string account
        {
            get
            {
                return this._account;
            }
            set
            {
                this._account = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="ret", DataFormat=DataFormat.TwosComplement)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }
    }

    /// <summary>
    /// A pay message carrying an app id, two order strings, user info, character id, order status,
    /// fee, product code and name, pay time, a gift-consume string and a signature, at tags 2 to
    /// 13. The id defaults to kMessagePhpSdkMi_Pay_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessagePhpSdkMi_PayRequest")]
    public class MessagePhpSdkMi_PayRequest : IExtensible
    {
        private kGmPhp? _id;
        private string _appId;
        private string _order;
        private string _cpUserInfo;
        private int _charid;
        private string _orderId;
        private string _orderStatus;
        private int _payFee;
        /// <summary>
        /// The product code is numeric, while the product name at tag 10 is a string.
        /// </summary>
        private int _productCode;
        private string _productName;
        private string _payTime;
        private string _partnerGiftConsume;
        private string _signature;
        private IExtension extensionObject;

        public MessagePhpSdkMi_PayRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// This is a required varint at tag 9, so a code of 0 is written when nothing was assigned.
        /// </summary>
        [ProtoMember(9, IsRequired=true, Name="productCode", DataFormat=DataFormat.TwosComplement)]
        public int productCode
        {
            get
            {
                return this._productCode;
            }
            set
            {
                this._productCode = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                return this._id.HasValue;
            }
            set
            {
                if (value == !this._id.HasValue)
                {
                    // This has the same change-only toggle as the other classes. Enabling it on an
                    // unset id stores kMessagePhpSdkMi_Pay_C, and disabling it clears any id,
                    // explicit or not.
                    this._id = value ? ((kGmPhp?) this.id) : null;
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
        /// This is a required string whose getter does not replace null, unlike the optional
        /// errormessage pattern elsewhere in the namespace.
        /// </summary>
        [ProtoMember(12, IsRequired=true, Name="partnerGiftConsume", DataFormat=DataFormat.Default)]
        public string partnerGiftConsume
        {
            get
            {
                return this._partnerGiftConsume;
            }
            set
            {
                this._partnerGiftConsume = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="appId", DataFormat=DataFormat.Default)]
        public string appId
        {
            get
            {
                return this._appId;
            }
            set
            {
                this._appId = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="cpUserInfo", DataFormat=DataFormat.Default)]
        public string cpUserInfo
        {
            get
            {
                return this._cpUserInfo;
            }
            set
            {
                this._cpUserInfo = value;
            }
        }

        /// <summary>
        /// The fee is a signed 32-bit int encoded as a plain varint, so a negative fee would still
        /// be accepted and sent as ten bytes.
        /// </summary>
        [ProtoMember(8, IsRequired=true, Name="payFee", DataFormat=DataFormat.TwosComplement)]
        public int payFee
        {
            get
            {
                return this._payFee;
            }
            set
            {
                this._payFee = value;
            }
        }

        [ProtoMember(11, IsRequired=true, Name="payTime", DataFormat=DataFormat.Default)]
        public string payTime
        {
            get
            {
                return this._payTime;
            }
            set
            {
                this._payTime = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="orderId", DataFormat=DataFormat.Default)]
        public string orderId
        {
            get
            {
                return this._orderId;
            }
            set
            {
                this._orderId = value;
            }
        }

        [ProtoMember(10, IsRequired=true, Name="productName", DataFormat=DataFormat.Default)]
        public string productName
        {
            get
            {
                return this._productName;
            }
            set
            {
                this._productName = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                return (this._id ?? kGmPhp.kMessagePhpSdkMi_Pay_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
            }
        }

        /// <summary>
        /// The signature is the highest tag in this class, 13.
        /// </summary>
        [ProtoMember(13, IsRequired=true, Name="signature", DataFormat=DataFormat.Default)]
        public string signature
        {
            get
            {
                return this._signature;
            }
            set
            {
                this._signature = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
        public int charid
        {
            get
            {
                return this._charid;
            }
            set
            {
                this._charid = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="order", DataFormat=DataFormat.Default)]
        public string order
        {
            get
            {
                return this._order;
            }
            set
            {
                this._order = value;
            }
        }

        [ProtoMember(7, IsRequired=true, Name="orderStatus", DataFormat=DataFormat.Default)]
        public string orderStatus
        {
            get
            {
                return this._orderStatus;
            }
            set
            {
                this._orderStatus = value;
            }
        }
    }

    /// <summary>
    /// A generic pay request carrying a result, cp and sdk order strings, a character id, an
    /// amount, a goods id, a signature, an integer paytime and extra info, at tags 2 to 10. The id
    /// defaults to kMessagePhpSdkCommon_Pay_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessagePhpSdkCommonPayRequest")]
    public class MessagePhpSdkCommonPayRequest : IExtensible
    {
        private kGmPhp? _id;
        private int _ret;
        private string _cporder;
        private string _sdkorder;
        private int _charid;
        private int _amount;
        private string _goodsid;
        private string _signature;
        /// <summary>
        /// Unlike the string pay times in the Vivo and Mi messages, this is an int.
        /// </summary>
        private int _paytime;
        private string _extinfo;
        private IExtension extensionObject;

        public MessagePhpSdkCommonPayRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(8, IsRequired=true, Name="signature", DataFormat=DataFormat.Default)]
        public string signature
        {
            get
            {
                return this._signature;
            }
            set
            {
                this._signature = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                return this._id.HasValue;
            }
            set
            {
                if (value == !this._id.HasValue)
                {
                    // Enabling this on an unset id stores kMessagePhpSdkCommon_Pay_C so that tag 1
                    // is written; disabling it clears the field.
                    this._id = value ? ((kGmPhp?) this.id) : null;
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

        [ProtoMember(3, IsRequired=true, Name="cporder", DataFormat=DataFormat.Default)]
        public string cporder
        {
            get
            {
                return this._cporder;
            }
            set
            {
                this._cporder = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                return (this._id ?? kGmPhp.kMessagePhpSdkCommon_Pay_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
            }
        }

        [ProtoMember(6, IsRequired=true, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public int amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="ret", DataFormat=DataFormat.TwosComplement)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        /// <summary>
        /// Being a 32-bit signed int, paytime cannot hold values above 2147483647, and negatives
        /// are written as ten-byte varints.
        /// </summary>
        [ProtoMember(9, IsRequired=true, Name="paytime", DataFormat=DataFormat.TwosComplement)]
        public int paytime
        {
            get
            {
                return this._paytime;
            }
            set
            {
                this._paytime = value;
            }
        }

        [ProtoMember(10, IsRequired=true, Name="extinfo", DataFormat=DataFormat.Default)]
        public string extinfo
        {
            get
            {
                return this._extinfo;
            }
            set
            {
                this._extinfo = value;
            }
        }

        /// <summary>
        /// The goods id is a required string at tag 7; in MessagePhpSdkCommonAddAttrRequest the
        /// same tag number carries the int attr_value instead.
        /// </summary>
        [ProtoMember(7, IsRequired=true, Name="goodsid", DataFormat=DataFormat.Default)]
        public string goodsid
        {
            get
            {
                return this._goodsid;
            }
            set
            {
                this._goodsid = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
        public int charid
        {
            get
            {
                return this._charid;
            }
            set
            {
                this._charid = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="sdkorder", DataFormat=DataFormat.Default)]
        public string sdkorder
        {
            get
            {
                return this._sdkorder;
            }
            set
            {
                this._sdkorder = value;
            }
        }
    }

    /// <summary>
    /// A login message carrying an account, a result code and a token at tags 2 to 4, with the id
    /// defaulting to kMessagePhpSdkCommon_Login_C. The account and token getters return raw fields,
    /// so they read null until assigned.
    /// </summary>
    [Serializable, ProtoContract(Name="MessagePhpSdkCommonLoginRequest")]
    public class MessagePhpSdkCommonLoginRequest : IExtensible
    {
        private kGmPhp? _id;
        private string _account;
        private int _ret;
        private string _token;
        private IExtension extensionObject;

        public MessagePhpSdkCommonLoginRequest()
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
                return this._id.HasValue;
            }
            set
            {
                // A no-op unless the requested state differs. Setting true on a null _id stores
                // kMessagePhpSdkCommon_Login_C, and setting false clears it.
                if (value == !this._id.HasValue)
                {
                    this._id = value ? ((kGmPhp?) this.id) : null;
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

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                return (this._id ?? kGmPhp.kMessagePhpSdkCommon_Login_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
            }
        }

        [ProtoMember(2, IsRequired=true, Name="account", DataFormat=DataFormat.Default)]
        public string account
        {
            get
            {
                return this._account;
            }
            set
            {
                this._account = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="ret", DataFormat=DataFormat.TwosComplement)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        /// <summary>
        /// The token is a required string at tag 4 and is passed through exactly as assigned.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="token", DataFormat=DataFormat.Default)]
        public string token
        {
            get
            {
                return this._token;
            }
            set
            {
                this._token = value;
            }
        }
    }

    /// <summary>
    /// Matches the tag layout of MessagePhpSdkCommonPayRequest for tags 1 to 5 and 8 to 10, but
    /// puts two int members at tags 6 and 7, attr_key and attr_value, where the pay message has
    /// amount and goodsid. The id defaults to kMessagePhpSdkCommon_AddAttr_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessagePhpSdkCommonAddAttrRequest")]
    public class MessagePhpSdkCommonAddAttrRequest : IExtensible
    {
        private kGmPhp? _id;
        private int _ret;
        private string _cporder;
        private string _sdkorder;
        private int _charid;
        private int _attr_key;
        private int _attr_value;
        private string _signature;
        private int _paytime;
        private string _extinfo;
        private IExtension extensionObject;

        public MessagePhpSdkCommonAddAttrRequest()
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
                return this._id.HasValue;
            }
            set
            {
                if (value == !this._id.HasValue)
                {
                    // Enabling this on an unset id stores kMessagePhpSdkCommon_AddAttr_C, and
                    // disabling it nulls the field; setting the current state changes nothing.
                    this._id = value ? ((kGmPhp?) this.id) : null;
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

        [ProtoMember(8, IsRequired=true, Name="signature", DataFormat=DataFormat.Default)]
        public string signature
        {
            get
            {
                return this._signature;
            }
            set
            {
                this._signature = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="ret", DataFormat=DataFormat.TwosComplement)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        /// <summary>
        /// As in the pay message, paytime here is an int at tag 9 rather than a string.
        /// </summary>
        [ProtoMember(9, IsRequired=true, Name="paytime", DataFormat=DataFormat.TwosComplement)]
        public int paytime
        {
            get
            {
                return this._paytime;
            }
            set
            {
                this._paytime = value;
            }
        }

        [ProtoMember(10, IsRequired=true, Name="extinfo", DataFormat=DataFormat.Default)]
        public string extinfo
        {
            get
            {
                return this._extinfo;
            }
            set
            {
                this._extinfo = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                return (this._id ?? kGmPhp.kMessagePhpSdkCommon_AddAttr_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
            }
        }

        [ProtoMember(4, IsRequired=true, Name="sdkorder", DataFormat=DataFormat.Default)]
        public string sdkorder
        {
            get
            {
                return this._sdkorder;
            }
            set
            {
                this._sdkorder = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
        public int charid
        {
            get
            {
                return this._charid;
            }
            set
            {
                this._charid = value;
            }
        }

        /// <summary>
        /// The attribute key is a required int, so an unassigned key is sent as 0.
        /// </summary>
        [ProtoMember(6, IsRequired=true, Name="attr_key", DataFormat=DataFormat.TwosComplement)]
        public int attr_key
        {
            get
            {
                return this._attr_key;
            }
            set
            {
                this._attr_key = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="cporder", DataFormat=DataFormat.Default)]
        public string cporder
        {
            get
            {
                return this._cporder;
            }
            set
            {
                this._cporder = value;
            }
        }

        /// <summary>
        /// The attribute value is also required, and negative values are allowed and encoded as
        /// ten-byte varints under TwosComplement.
        /// </summary>
        [ProtoMember(7, IsRequired=true, Name="attr_value", DataFormat=DataFormat.TwosComplement)]
        public int attr_value
        {
            get
            {
                return this._attr_value;
            }
            set
            {
                this._attr_value = value;
            }
        }
    }
}
