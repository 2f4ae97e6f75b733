/*
 * Adapts the ICID device contract to a hidden uctrlSKT control that is created together with this
 * object. Only the dictionary Open overload does any work: it checks login state, calls TimerTick,
 * then Initialize copies the phone number, auth key and optional id/password into the control
 * before initializing it. EtcFunction initializes without login if needed, then dispatches by name
 * to the control's auth, user-creation or password-change calls. The event properties only store
 * delegates on the control. The other Open overloads and the call-control methods do nothing.
 */
using IxbeTro;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.Device.CID
{
	public class MELMERIO : ICID
	{
		/// <summary>
		/// Reports login state, so an instance that is initialized but not logged in counts as not
		/// open.
		/// </summary>
		public bool IsOpen
		{
			get { return _skt.IsLogin; }
		}

		public bool InternetPhone
		{
			get { return true; }	// 인터넷 전화
		}

		public bool AutoRecord
		{
			get { return false; }
			set { }
		}

		public bool PickupPopup
		{
			get { return false; }
			set { }
		}

		/// <summary>
		/// Initialize later overwrites this with the phoneNumber parameter after removing its
		/// dashes.
		/// </summary>
		public string ReciverNumber
		{
			get
			{
				if (_skt != null) return _skt.PhoneNumber;
				return string.Empty;
			}
			set
			{
				if (_skt != null) _skt.PhoneNumber = value;
			}
		}

		public CID_RecvDataDelegate RecvDataEvent
		{
			set
			{
				if (_skt != null) _skt.cidDataReceiveEvent = value;
			}
		}

		/// <summary>
		/// Set this before Open, since the messages from Open and Initialize go through this
		/// delegate.
		/// </summary>
		public CID_MessageDelegate LogEvent
		{
			set
			{
				if (_skt != null) _skt.cidLogMessageEvent = value;
			}
		}

		public CID_CallInfoDelgate CallInfoEvent
		{
			set
			{
				if (_skt != null) _skt.cidCallInfoEvent = value;
			}
		}

		public CID_SMSDelgate SMSEvent
		{
			set
			{
				if (_skt != null) _skt.smsEvent = value;
			}
		}

		/// <summary>
		/// Returns at once and does not touch the control.
		/// </summary>
		public void Open( string comPort )
		{
			return;
		}

		public void Open( string phoneNumber , string passwd )
		{
			return;
		}

		public void Open( string phoneNumber , string passwd , string serverIP )
		{
			return;
		}

		/// <summary>
		/// Any "init" key turns off login whatever its value. Example: the keys phoneNumber,
		/// authKey and init give Initialize(parameters, false).
		/// </summary>
		public void Open( Dictionary<string , string> parameters )
		{
			if ( _skt.IsLogin )
			{
				if ( _skt.cidLogMessageEvent != null )
					_skt.cidLogMessageEvent( _skt.PhoneNumber , "이미 로그인되어있습니다." );
				return;
			}

			bool isLogin = true;

			_skt.TimerTick();

			if ( parameters.ContainsKey( "init" ) )
			{
				isLogin = false;
			}

			Initialize( parameters , isLogin );
		}

		private void Initialize( Dictionary<string , string> parameters , bool login = true )
		{
			// Both keys are required; without either, or without parameters at all, the control stays
			// uninitialized and only a log message is raised.
			if ( parameters == null ||
				!parameters.ContainsKey( "phoneNumber" ) ||
				!parameters.ContainsKey( "authKey" ))
			{
				if ( _skt.cidLogMessageEvent != null )
					_skt.cidLogMessageEvent( _skt.PhoneNumber , "CID 모듈을 초기화 할 수 없습니다. (phoneNumber, authKey)" );
				return;
			}

			_skt.Visible = false;
			// Dashes are removed, so "12-34" is stored as "1234".
			_skt.PhoneNumber = parameters[ "phoneNumber" ].Replace( "-" , "" );
			_skt.AuthKey = parameters[ "authKey" ];			
			if (parameters.ContainsKey("id"))
			{
				_skt.Id = parameters["id"];
			}
			if (parameters.ContainsKey("passwd"))
			{
				_skt.Password = parameters["passwd"];
			}
			_skt.CreateControl();
			_skt.Initialize( login );
			
			// Login was already requested above, so missing id or passwd only adds a log message.
			if ( login )
			{
				if (!parameters.ContainsKey("id") ||
					!parameters.ContainsKey("passwd"))
				{
					if ( _skt.cidLogMessageEvent != null )
							_skt.cidLogMessageEvent( _skt.PhoneNumber , "로그인에 필요한 정보를 찾을 수 없습니다. (id, passwd)" );
				}
			}

		}

		public void Close()
		{

			if ( _skt == null )
				return;

			_skt.Close();
		}


		public void ClickToCall( string phoneNumber )
		{
			if ( _skt == null ) return;
			_skt.ClickToCall( phoneNumber );
		}
		private IxbeTro.uctrlSKT _skt = new IxbeTro.uctrlSKT();

		/// <summary>
		/// A param that is not a Dictionary&lt;string, string&gt; becomes null, and Initialize then
		/// only logs. An unmatched funcName returns false boxed as an object.
		/// </summary>
		public object EtcFunction( string funcName , object param )
		{
			var sktParam = param as Dictionary<string , string>;

			if ( !_skt.IsInitialize )
			{
				Initialize( sktParam, false );
			}

			var b = false;
			switch ( funcName )
			{
				case "인증번호요청":
					b = _skt.TtsAuth();
					break;

				case "사용자등록":
					b = _skt.CreateUser( sktParam );
					break;

				case "비밀번호변경":
					b = _skt.ChangePassword( sktParam );
					break;

			}
			return b;
		}

		/// <summary>
		/// Like the remaining call-control members, this has an empty body.
		/// </summary>
		public void Answer()
		{ }

		public void HangUp()
		{}

		public void Hold()
		{}

		public void Pickup( string phoneNumber )
		{}

		public void StartRecord()
		{}

		public void StopRecord()
		{}

		public void Transfer( string phoneNumber )
		{}

		public void UnHold()
		{}

	}
}
