/*
 * Protobuf-net notice that the relay sends when a game starts, carrying a result code, a race id,
 * a server address and port, a server ability figure and two frame rates, all optional beside a
 * message id. Each field keeps a nullable or reference backing field whose null state marks it
 * absent, and every getter falls back to a fixed value then. Readers must use the Specified
 * properties to tell a fallback from a value that was really sent.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.relay
{
	[Serializable, ProtoContract(Name="MessageRelayServerStartGameNotify")]
	public class MessageRelayServerStartGameNotify : IExtensible
	{
		private kRelay? _id;
		/// <summary>
		/// Null means no result was sent; the getter still reports the ExistPlayer code then, so
		/// presence has to be checked through resultSpecified.
		/// </summary>
		private kRelayServerResultCode? _result;
		private int? _raceid;
		/// <summary>
		/// Presence for the string is a null check on this field rather than a nullable wrapper.
		/// </summary>
		private string _server_ip;
		private int? _server_port;
		private int? _server_ability;
		private int? _physical_fps;
		private int? _net_fps;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
		[ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kRelay id
		{
			get
			{
				return this._id ?? kRelay.kMessageRelayServer_StartGameNoti_RM;
			}
			set
			{
				this._id = new kRelay?(value);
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
					this._id = value ? new kRelay?(this.id) : null;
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
		[ProtoMember(2, IsRequired=false, Name="result", DataFormat=DataFormat.TwosComplement)]
		public kRelayServerResultCode result
		{
			get
			{
				return this._result ?? kRelayServerResultCode.kRelayServerResultCode_StartGame_ExistPlayer;
			}
			set
			{
				this._result = new kRelayServerResultCode?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool resultSpecified
		{
			get
			{
				return this._result.HasValue;
			}
			set
			{
				if (value == !this._result.HasValue)
				{
					// Example: with _result null, setting resultSpecified true stores the
					// ExistPlayer code so it is written as field 2.
					this._result = value ? new kRelayServerResultCode?(this.result) : null;
				}
			}
		}
		private bool ShouldSerializeresult()
		{
			return this.resultSpecified;
		}
		private void Resetresult()
		{
			this.resultSpecified = false;
		}
		[ProtoMember(3, IsRequired=false, Name="raceid", DataFormat=DataFormat.TwosComplement)]
		public int raceid
		{
			get
			{
				return this._raceid ?? 0;
			}
			set
			{
				this._raceid = new int?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool raceidSpecified
		{
			get
			{
				return this._raceid.HasValue;
			}
			set
			{
				if (value == !this._raceid.HasValue)
				{
					this._raceid = value ? new int?(this.raceid) : null;
				}
			}
		}
		private bool ShouldSerializeraceid()
		{
			return this.raceidSpecified;
		}
		private void Resetraceid()
		{
			this.raceidSpecified = false;
		}
		[ProtoMember(4, IsRequired=false, Name="server_ip", DataFormat=DataFormat.Default)]
		public string server_ip
		{
			get
			{
				// The getter never returns null, so callers cannot use it to detect absence.
				return this._server_ip ?? string.Empty;
			}
			set
			{
				this._server_ip = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool server_ipSpecified
		{
			get
			{
				return this._server_ip != null;
			}
			set
			{
				// True when the request differs from the current state: asking for present while
				// null, or absent while set.
				if (value == (this._server_ip == null))
				{
					// Turning presence on stores whatever the getter falls back to; turning it off
					// discards the address.
					this._server_ip = value ? this.server_ip : null;
				}
			}
		}
		private bool ShouldSerializeserver_ip()
		{
			return this.server_ipSpecified;
		}
		private void Resetserver_ip()
		{
			this.server_ipSpecified = false;
		}
		[ProtoMember(5, IsRequired=false, Name="server_port", DataFormat=DataFormat.TwosComplement)]
		public int server_port
		{
			get
			{
				// An absent port reads as 0; check server_portSpecified before connecting with it.
				return this._server_port ?? 0;
			}
			set
			{
				this._server_port = new int?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool server_portSpecified
		{
			get
			{
				return this._server_port.HasValue;
			}
			set
			{
				if (value == !this._server_port.HasValue)
				{
					// Only a change of presence acts; true on an unset port stores 0 so field 5 is
					// written.
					this._server_port = value ? new int?(this.server_port) : null;
				}
			}
		}
		private bool ShouldSerializeserver_port()
		{
			return this.server_portSpecified;
		}
		private void Resetserver_port()
		{
			this.server_portSpecified = false;
		}
		[ProtoMember(6, IsRequired=false, Name="server_ability", DataFormat=DataFormat.TwosComplement)]
		public int server_ability
		{
			get
			{
				// Absent reads 0, same as a sent 0; server_abilitySpecified separates the two.
				return this._server_ability ?? 0;
			}
			set
			{
				this._server_ability = new int?(value);
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool server_abilitySpecified
		{
			get
			{
				return this._server_ability.HasValue;
			}
			set
			{
				if (value == !this._server_ability.HasValue)
				{
					this._server_ability = value ? new int?(this.server_ability) : null;
				}
			}
		}
		private bool ShouldSerializeserver_ability()
		{
			return this.server_abilitySpecified;
		}
		private void Resetserver_ability()
		{
			this.server_abilitySpecified = false;
		}
		[ProtoMember(7, IsRequired=false, Name="physical_fps", DataFormat=DataFormat.TwosComplement)]
		public int physical_fps
		{
			get
			{
				// An unset physical_fps reads 0, so a divisor built from it needs
				// physical_fpsSpecified checked first.
				return this._physical_fps ?? 0;
			}
			set
			{
				this._physical_fps = new int?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool physical_fpsSpecified
		{
			get
			{
				return this._physical_fps.HasValue;
			}
			set
			{
				if (value == !this._physical_fps.HasValue)
				{
					this._physical_fps = value ? new int?(this.physical_fps) : null;
				}
			}
		}
		private bool ShouldSerializephysical_fps()
		{
			return this.physical_fpsSpecified;
		}
		private void Resetphysical_fps()
		{
			this.physical_fpsSpecified = false;
		}
		[ProtoMember(8, IsRequired=false, Name="net_fps", DataFormat=DataFormat.TwosComplement)]
		public int net_fps
		{
			get
			{
				// Same pattern as physical_fps: unset reads 0 and field 8 is not serialised.
				return this._net_fps ?? 0;
			}
			set
			{
				this._net_fps = new int?(value);
			}
		}
		[Browsable(false), XmlIgnore]
		public bool net_fpsSpecified
		{
			get
			{
				return this._net_fps.HasValue;
			}
			set
			{
				if (value == !this._net_fps.HasValue)
				{
					this._net_fps = value ? new int?(this.net_fps) : null;
				}
			}
		}
		private bool ShouldSerializenet_fps()
		{
			return this.net_fpsSpecified;
		}
		/// <summary>
		/// Clears the rate to null through net_fpsSpecified, so the getter falls back to 0 again.
		/// </summary>
		private void Resetnet_fps()
		{
			this.net_fpsSpecified = false;
		}
	}
}
