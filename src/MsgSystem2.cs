/*
 * Routes game messages, identified by string IDs in the MessageSystem table, to one of three
 * outputs: a button popup, the chat log or a floating text box. Callers and the server feed
 * OnMessage, which appends to msgQueue and displays the head entry only when it is the sole entry,
 * so one queued popup is on screen at a time. Chat and text-box entries are emitted and dequeued
 * at once, which drains the queue until a popup entry is reached. A popup entry stays at the head
 * until OnButtonTouched runs its registered handler, closes the prefab, dequeues it and shows the
 * next entry. Handlers act on open screens, send requests, change scene or quit, using the two
 * keys stored when the popup was shown.
 */
using UnityEngine;
using ScriptNameType = UIManager2.ScriptNameType;
using System.Collections.Generic;

using LanvoTra;
using DralaTec;

/// <summary>
/// Component reached through Instance. It holds the queue, the popup-number map and the handler
/// table, so all three live exactly as long as this component does.
/// </summary>
public class MsgSystem2 : MonoBehaviour
{
	/// <summary>
	/// Cached component returned by Instance. Once set it is reused, so the handler registration
	/// inside Instance runs only on the lookup that finds this field null.
	/// </summary>
	static MsgSystem2 instance             = null;
	/// <summary>
	/// Button kinds passed to handlers. OnButtonTouched derives them from fixed control names and
	/// falls back to CONFIRM for any name it does not list.
	/// </summary>
	public enum  MSG_BUTTON_TYPE {
		/// <summary>
		/// Value 0 doubles as the fallback kind, so a handler that only checks CONFIRM also reacts
		/// to unrecognised button names.
		/// </summary>
		MSG_BUTTON_TYPE_CONFIRM = 0,
		MSG_BUTTON_TYPE_SELECT,
		MSG_BUTTON_TYPE_CANCEL
	}
	
	/// <summary>
	/// Values compared against the MESGS_TYPE column in ShowMsgSystem. Only SYS, Chat and TextBox
	/// have a branch there; a row typed Mail (5), or any number not listed, takes the error branch
	/// instead.
	/// </summary>
	public enum MsgType
	{
		MsgType_SYS             =1,
		MsgType_Chat            =2,
		MsgType_TextBox         =4,
		MsgType_Mail            =5,
	}
	
	/// <summary>
	/// FIFO of pending messages. The head entry is the one on screen or about to be shown; it is
	/// removed only by the DeQueue calls in OnButtonTouched and in the non-popup branches of
	/// ShowMsgSystem.
	/// </summary>
	MsgSystemQueue2 msgQueue = new MsgSystemQueue2();
	
	// True while a message is shown directly, without an entry in msgQueue.
	bool _isDirectShow = false;
	
	/// <summary>
	/// Handler signature: the message ID, the button kind mapped from the control name, and the two
	/// keys stored for the popup when it was shown.
	/// </summary>
	delegate void MSGButtonHandler2(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue);
	/// <summary>
	/// Message ID to handler. Filled once by InitBtnHandler; lookups use the default string
	/// comparer, so IDs must match exactly, case included.
	/// </summary>
	Dictionary<string, MSGButtonHandler2> MsgHandlerFns = new Dictionary<string, MSGButtonHandler2>();
	
	/// <summary>
	/// Popup number (MESGS_NUMBER) to the message ID and keys last shown under it. OnButtonTouched
	/// resolves every button press through this map; entries are added or updated but only OnReset
	/// removes them.
	/// </summary>
	Dictionary< long, MsgInfo > _msg_id_longList = new Dictionary<long, MsgInfo>();
	
	/// <summary>
	/// Record tying a popup number back to its message ID and to the two caller-supplied keys that
	/// handlers receive as keyName and keyValue.
	/// </summary>
	public class MsgInfo
	{
		public string MsgID;
		public long   KeyName;
		public long   KeyValue;
		
		public MsgInfo( string a_msgID, long a_keyName, long a_keyValue )
		{
			MsgID = a_msgID;
			KeyName = a_keyName;
			KeyValue = a_keyValue;
		}
		
		/// <summary>
		/// Overwrites only the two keys; MsgID keeps the value set at construction, so a number
		/// reused under another ID still reports the first ID.
		/// </summary>
		public void Set( long a_keyName, long a_keyValue )
		{
			KeyName = a_keyName;
			KeyValue = a_keyValue;
		}
	}
	
	/// <summary>
	/// Lazily resolves the component: it finds a scene object named MsgSystem2, or creates one and
	/// adds the component, then builds the handler table. InitBtnHandler uses Dictionary.Add, which
	/// throws on a repeated key, so the null check also guarantees the table is built once per
	/// instance.
	/// </summary>
	public static MsgSystem2 Instance
	{
		get
		{
			if( instance == null )
			{
				var gv = GameObject.Find("MsgSystem2");
				if( gv == null )
				{
					gv = new GameObject( "MsgSystem2" );
					instance = (MsgSystem2)gv.AddComponent(typeof(MsgSystem2));
				}
				else
				{
					// Precondition: an object found under this name already carries the component,
					// because GetComponent returns null when it does not and the next line calls
					// into the result.
					instance = (MsgSystem2)gv.GetComponent(typeof(MsgSystem2));
				}
				
				// Runs on the same call that assigns instance, before the first caller can use it,
				// so handlers exist before any popup can be answered.
				instance.InitBtnHandler();
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Get-or-add, so repeated UpdateControl calls on the same control reuse one NGUIUpdator
	/// instead of adding another component each time.
	/// </summary>
	NGUIUpdator  GetMyNGUIUpdator( GameObject a_go )
	{
		NGUIUpdator up = a_go.GetComponent<NGUIUpdator>() ;
		if( up == null )
			up = a_go.AddComponent<NGUIUpdator>();
		
		return up;
	}
	
	/// <summary>
	/// Keeps this object across scene loads, so queued messages, the number map and the handlers
	/// survive scene changes, including those that handlers here trigger.
	/// </summary>
	void Start()
	{
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Clears the number map and the queue but leaves MsgHandlerFns untouched; the handler table is
	/// built once per instance and does not depend on session state.
	/// </summary>
	public void OnReset()
	{
		this._msg_id_longList.Clear();
		msgQueue.OnReset();
		if( CSUtils.IsDebug() ) Debug.LogError( "Reset : MsgSystem2" );
	}
	
	/// <summary>
	/// Entry point for popup buttons. msg_id_long is the number the popup was opened with in
	/// ShowMsgSystem_SYS; btnName is the name of the pressed control.
	/// </summary>
	public void OnButtonTouched( long msg_id_long, string btnName )
	{
		MsgInfo msg = FindMsgStrID( msg_id_long );
		// Unknown number: all four generic popup prefabs are closed and the method returns without
		// touching the queue, so the current head entry stays where it is.
		if( msg == null )
		{
			TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/9999_1_popup");
			TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/9999_2_popup");
			TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/9999_3_popup");
			TSingleton<UIPrefabManager>.Instance.UIDelete("Internal/UI/2D/9999_4_popup");
			return;
		}
		
		// A message with no registered handler is still closed and dequeued below; only the
		// callback is skipped.
		if ( MsgHandlerFns.ContainsKey(msg.MsgID) )
		{
			MSG_BUTTON_TYPE btntype = MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM;
			
			// Names are matched in pairs across the four generic prefabs: the _1_4 button of
			// prefabs 1 and 3 is CONFIRM, the _1_4 button of prefabs 2 and 4 is SELECT, and their
			// _1_5 button is CANCEL. Example: "9999_4_1_5_Btn" yields CANCEL; an unlisted name
			// keeps CONFIRM.
			if(  btnName == "9999_1_1_4_Btn" ||  btnName == "9999_3_1_4_Btn" )
				btntype = MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM;
			else if ( btnName == "9999_2_1_4_Btn" ||  btnName == "9999_4_1_4_Btn" ) 
				btntype = MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT;
			else if (  btnName == "9999_2_1_5_Btn" ||  btnName == "9999_4_1_5_Btn" )
				btntype = MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL;
			
			// 여기서 핸들러 실행합니다.
			MsgHandlerFns[msg.MsgID]((string)msg.MsgID, btntype, msg.KeyName, msg.KeyValue );
		}
		
		// The handler has already run, while this entry still sat at the head. A handler that
		// calls OnMessage therefore enqueues into a queue of size two or more, so that message is
		// not shown at once; it appears through the ProcessMessageQueue call below once it reaches
		// the head.
		string prefabfpath = "Internal/UI/2D/" + CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_PREFAB_NAME", msg.MsgID );
		TSingleton<UIPrefabManager>.Instance.UIDelete(prefabfpath);

		// Removes the entry whose popup was just answered; the following call shows whatever is
		// now at the head, if anything.
		msgQueue.DeQueue();
		
		ProcessMessageQueue();
	}
	
	/// <summary>
	/// Public enqueue path. KeyVar and KeyValue are stored with a popup and handed to its handler;
	/// titlexxx, contentslist and controlxxx fill placeholders in the title, description and module
	/// controls respectively.
	/// </summary>
	public void OnMessage( string MSG_ID, long KeyVar = 0, long KeyValue = 0, List<long> titlexxx = null ,List<long> contentslist = null, List<long> controlxxx = null)
	{
		// A null ID is rejected before it can reach the queue or the table lookups.
		if( MSG_ID == null )
		{
			if( CSUtils.IsDebug() ) Debug.LogError( "OnMessage : MSG_ID is null ");
			return;
		}
		
		msgQueue.OnMessage( MSG_ID, KeyVar, KeyValue, titlexxx ,contentslist ,controlxxx);
		// Only the first entry into an empty queue starts display; later entries wait until the
		// head is dequeued. Example: three calls in a row show the first message and leave two
		// waiting.
		if (msgQueue.GetSize() == 1)
		    ProcessMessageQueue();
	}
    
    /// <summary>
    /// Shows the head without removing it. Removal is left to the button press or to the non-popup
    /// branches of ShowMsgSystem, which call back here, so a run of chat or text-box entries drains
    /// recursively until a popup entry or an empty queue stops it.
    /// </summary>
    void ProcessMessageQueue()
    {
		if( msgQueue.IsEmpty() == false )
		{
			MsgSystemQueue2.MSG_INFO info = msgQueue.Peek();
			// Queued messages always pass sound ID 0; only the direct overload of ShowMsgSystem
			// passes a nonzero value.
			if( info != null ) ShowMsgSystem( info.MSGS_ID, info.KeyVar, info.KeyValue, info.titlexxx, info.contentsxxx, info.controlxxx, 0L );
		}
	}
	
	/// <summary>
	/// Registers or refreshes a popup number. Example: number 12 first shown with keys (1, 2) and
	/// later with (3, 4) leaves one entry holding (3, 4) and the message ID from the first call.
	/// </summary>
	void AddMsgLongID( long msg_id_long, string msg_id_str, long keyName, long keyValue )
	{
		if( _msg_id_longList.ContainsKey( msg_id_long ) == false )
		{
			_msg_id_longList.Add( msg_id_long, new MsgInfo( msg_id_str, keyName, keyValue ) );
		}
		else
		{
			// 업데이트합니다.
			_msg_id_longList[ msg_id_long ].Set( keyName, keyValue );
		}
	}
	
	/// <summary>
	/// Returns null for any number not shown since the last OnReset; OnButtonTouched treats that as
	/// a stray popup and only closes the generic prefabs.
	/// </summary>
	MsgInfo FindMsgStrID( long msg_id_long )
	{
		if( _msg_id_longList.ContainsKey(msg_id_long) )
		{
			return _msg_id_longList[msg_id_long];
		}
		
		return null;
	}
	
	/// <summary>
	/// Builds finished text for chat and text-box output: the MESGS_DESC_CONTENTS key is resolved
	/// through the string table, then MakeString fills placeholders from xxxPar with both keys
	/// passed as 0. The script-name type MakeString returns is discarded here.
	/// </summary>
	public string GetConvertedMsgString( string MSG_ID, List<long> xxxPar )
	{
		// 코드에서 호출시 상수 문자열 얻어오기
		string cntsOrg = CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_DESC_CONTENTS",  MSG_ID );
        string cntsOriginal = StringManager.Instance.GetOriginStringFromStringTable( cntsOrg );
		
		ScriptNameType sntOO;
		string tmp2 = StringManager.Instance.MakeString( cntsOriginal, xxxPar, 0, 0, out sntOO );
		return tmp2;
	}
	
	/// <summary>
	/// Same text with no parameter list, for callers that need a message's text without
	/// placeholders filled from values.
	/// </summary>
	public string GetConstStr( string a_MsgID )
	{
		return GetConvertedMsgString( a_MsgID, null );
	}

	//-----------------------------------------------------------------------
	public void ShowGainTextBoxMsg(long a_type, long UID, long amount)
	{
		// Picks a text-box message for a gained reward and collects its parameters; a_type selects
		// the reward kind. For money rewards UID is read as the MoneyType, for commanders and
		// items as the owned object's unique ID. Example: money with UID SILVER and amount 500
		// gives TEXTBOX_GAIN_SILVER with parameters [500].
		string msgst = string.Empty;
		List<long> inparamlst = new List<long>();

		// Cast up front for every kind; the commander and item cases overwrite it, while the money
		// case switches on it.
		MoneyType typ = (MoneyType)(int)UID;
		switch( (NikeShopItemType)(int)a_type )
		{
		case NikeShopItemType.NIKE_SHOP_USER_TAMER:
			msgst = "TEXTBOX_GAIN_COMMANDER";
			typ = MoneyType.COMMANDERCOUNT;
			// A commander not found leaves TID 0 as the parameter rather than omitting it, so the
			// message always receives exactly one parameter.
			LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander( UID );
			long tid7=0;
			if( cmd != null ) tid7 = cmd.GetCMD_TID();
			inparamlst.Add( tid7 );
			break;

		case NikeShopItemType.NIKE_SHOP_USER_ITEM:
			msgst = "TEXTBOX_GAIN_ITEM_Count";
			typ = MoneyType.PRODUCTCOUNT;
			long tid8=0;
			// Item messages take two parameters in this order: the item TID (0 if the UID is not
			// owned), then the amount.
			LanvoTra.PlayerData.ItemComponent inx = CSPlayer.Instance.GetItemByUID(UID);
			if( inx != null ) tid8 = inx.GetItemTID();
			inparamlst.Add( tid8 );
			inparamlst.Add( amount );
			break;

		case NikeShopItemType.NIKE_SHOP_USER_MONEY:
			// A money type not listed leaves msgst empty and the parameter list empty, and that
			// empty ID is still passed on to ShowMsgSystem.
			switch( typ )
			{
			case MoneyType.ORDER      : msgst = "TEXTBOX_GAIN_ORDER"; inparamlst.Add( amount ); break;
			case MoneyType.SILVER     : msgst = "TEXTBOX_GAIN_SILVER"; inparamlst.Add( amount ); break;
			case MoneyType.SILVERCHECK: msgst = "TEXTBOX_GAIN_SILVERCHECK"; inparamlst.Add( amount ); break;
			case MoneyType.GOLD       : msgst = "TEXTBOX_GAIN_GOLD"; inparamlst.Add( amount ); break;
			case MoneyType.FOOD       : msgst = "TEXTBOX_GAIN_FOOD"; inparamlst.Add( amount ); break;
			case MoneyType.MANTOMANORDER: msgst = "TEXTBOX_GAIN_MTM_ORDER"; inparamlst.Add( amount ); break;
			}
			break;

		case NikeShopItemType.NIKE_SHOP_PRIVATE_BUFF:
			msgst = "TEXTBOX_GAIN_PRIBUFF";
			long priTemID=0;
			// Reads one field of the private buff into priTemID; a buff not found leaves 0 as the
			// parameter.
			LanvoTra.PlayerData.CSPrivateBuff buff = CSPlayer.Instance.GetPlayerNation().GetPrivateBuff(UID);
			if( buff != null ) buff.GetData( 1853L, out priTemID );
			inparamlst.Add( priTemID );
			break;

		}

		// Goes through the direct overload, so this message never enters msgQueue.
		ShowMsgSystem( msgst, typ, inparamlst );
	}
	
	/// <summary>
	/// Direct display without queuing. _isDirectShow tells the TextBox and error branches not to
	/// dequeue, because this message was never added to msgQueue; the flag is raised only for the
	/// duration of the call.
	/// </summary>
	void ShowMsgSystem( string MSG_ID, MoneyType a_MoneyType, List<long> contentsxxx )
	{
		_isDirectShow = true;
		// Keys are 0, title and control lists are null, and a_SoundTID is 10011 instead of the 0
		// that queued messages use.
		ShowMsgSystem( MSG_ID, 0 ,0, null, contentsxxx, null, 10011L ); // 갯수 얻기 공용
		_isDirectShow = false;
	}
	
	/// <summary>
	/// Sends a message to the output named by its MESGS_TYPE. Only SYS waits for a button; the
	/// other branches dequeue a queued entry and move on at once.
	/// </summary>
	void ShowMsgSystem( string MSG_ID, long KeyVar, long KeyValue , List<long> titlexxx ,List<long> contentsxxx, List<long> controlxxx, long a_SoundTID = 0 )
	{
		// Message type comes from the MESGS_TYPE column for this ID and is compared against the
		// MsgType values below.
		long msgType = CSVDataParser.Instance.GetCSVIntData( "MessageSystem", "MESGS_TYPE",  MSG_ID );
		
		if( msgType == (long)MsgType.MsgType_SYS )
		{
			// The loading view is ended before the popup is built, and only for popups; the other
			// branches leave it as it is.
			TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
			ShowMsgSystem_SYS( MSG_ID,  KeyVar, KeyValue , titlexxx ,contentsxxx, controlxxx );
		}
		else if( msgType == (long)MsgType.MsgType_Chat )
		{
			// Chat output: the text is built, posted as a normal chat line and the queue head is
			// dequeued at once, then the next entry is shown.
			string cntsOrg = GetConvertedMsgString( MSG_ID, contentsxxx );
			CSChatManager.Instance.OnUpdateChat( CSEnum.CHAT.OUTPUT_TYPE.NORMAL, cntsOrg, LanvoTra.AccountUserGrade.nomal, false, true );
			msgQueue.DeQueue();
			ProcessMessageQueue();
		}
		else if( msgType == (long)MsgType.MsgType_TextBox )
		{
			// TextBox output shows the text in the floating text queue and also posts the same
			// text to chat as a system line.
			string cntsOrg = GetConvertedMsgString( MSG_ID, contentsxxx );
			// Font size is read per message from MESGS_FONTSIZE and cast to int for AddQueue.
			long textfont = CSVDataParser.Instance.GetCSVIntData( "MessageSystem", "MESGS_FONTSIZE",  MSG_ID );
			TSingleton<CSTextQueue>.Instance.AddQueue( cntsOrg, Vector3.zero, Color.white, 4.0f, 0, 170, (int)textfont, a_SoundTID );
			TSingleton<CSTextQueue>.Instance.PlayQueue();
			CSChatManager.Instance.OnUpdateChat( CSEnum.CHAT.OUTPUT_TYPE.SYSTEM, cntsOrg, LanvoTra.AccountUserGrade.nomal, false, true );
			// Queued text boxes are removed here; a direct show was never queued, so dequeuing
			// then would drop an unrelated entry.
			if( !_isDirectShow )
			{
				msgQueue.DeQueue();
				ProcessMessageQueue();
			}
		}
		else
		{
			// Unknown type: logged in debug builds, and a queued entry is still dequeued so later
			// messages are not held behind it.
			if( CSUtils.IsDebug() ) Debug.LogError("MSG_ID:" + MSG_ID + ", MsgType Error : " + msgType );
			if( !_isDirectShow )
			{
				msgQueue.DeQueue();
				ProcessMessageQueue();
			}
		}
	}
	
	/// <summary>
	/// Builds a popup: registers the number, opens the prefab named in MESGS_PREFAB_NAME under
	/// Internal/UI/2D/, then fills the title, the description and up to nine module controls. The
	/// entry stays at the queue head until OnButtonTouched runs.
	/// </summary>
	void ShowMsgSystem_SYS( string MSG_ID, long KeyVar, long KeyValue , List<long> titlexxx,List<long> contentsxxx, List<long> controlxxx )
	{
		// Input is unblocked both at the start and at the end of the build.
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
		
		// MESGS_NUMBER is the numeric key used both for the number map and as the value passed to
		// UIValOpen.
		long msgNo = CSVDataParser.Instance.GetCSVIntData( "MessageSystem", "MESGS_NUMBER",  MSG_ID );
		
		if( CSUtils.IsDebug() ) Debug.LogFormat( "<color={0}>Message Log ============================================================== </color>", Colors.silver);
		
		string msgname = CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_ID",  MSG_ID );
		// An ID missing from the table stops here before anything is opened or registered; nothing
		// is dequeued on this path.
		if( string.IsNullOrEmpty( msgname ) )
		{
			if( CSUtils.IsDebug() ) Debug.LogError( "No Msg In MessageSystem.txt " + MSG_ID );
			return;
		}
		
		if( CSUtils.IsDebug() ) Debug.LogFormat( "<color={0}>Message Name     :   {1} </color>", Colors.silver, msgname );
		if( CSUtils.IsDebug() ) Debug.LogFormat( "<color={0}>Message Number   :   {1} </color>", Colors.silver, msgNo );
		
		// Registered before the prefab opens, so the number already resolves if OnButtonTouched is
		// called for this popup.
		AddMsgLongID( msgNo, MSG_ID, KeyVar, KeyValue );
		
		string prefabfpath = "Internal/UI/2D/" + CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_PREFAB_NAME", MSG_ID );
		// The prefab path is rebuilt the same way in OnButtonTouched to close the popup, so both
		// must read the same column.
		TSingleton<UIPrefabManager>.Instance.UIValOpen( prefabfpath, msgNo, KeyValue, true );
		
		string titlectrl = CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_TITLE_CONTROL", MSG_ID );
		string titlecntk = CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_TITLE_CONTENTS", MSG_ID );
		
		// Title control name and content key both come from the table; UpdateControl does nothing
		// when the control is not found in the prefab.
		GameObject uiobj = TSingleton<UIPrefabManager>.Instance.GetUIControlObject( prefabfpath, titlectrl );
		UpdateControl( uiobj, titlecntk, KeyVar, KeyValue, titlexxx );
		
		string msgctrl = CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_DESC_CONTROL", MSG_ID );
		string msgcntk = CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_DESC_CONTENTS", MSG_ID );
		
		GameObject uiobj2 = TSingleton<UIPrefabManager>.Instance.GetUIControlObject( prefabfpath, msgctrl );
		// The description receives contentsxxx, the same list chat and text-box messages feed into
		// GetConvertedMsgString.
		UpdateControl( uiobj2, msgcntk, KeyVar, KeyValue, contentsxxx );
		
		
		string moduleName = CSVDataParser.Instance.GetCSVData( "MessageSystem", "MESGS_MODULE_ID",  MSG_ID );
		
		// Module rows are applied only when MESGS_MODULE_ID is longer than three characters; a
		// null or shorter value skips all module controls.
		if (moduleName != null && moduleName.Length > 3)
		{
			// Index into controlxxx; it advances only for rows that actually consume a parameter,
			// not once per row.
			int controlidx =0;
			// Rows 1 to 9 of the module row in MessageSystemModule; a contents value of "-" ends
			// the list early.
			for( long i = 1 ; i <= 9 ; i++ )
			{
				string modulectrl = CSVDataParser.Instance.GetCSVData( "MessageSystemModule", "MSGM_CONTROL_" + i.ToString(), moduleName );
				string modulecntk = CSVDataParser.Instance.GetCSVData( "MessageSystemModule", "MSGM_CONTENTS_" + i.ToString(), moduleName );
				
				if( modulecntk == "-" ) break;
				
				GameObject uiobj3 = TSingleton<UIPrefabManager>.Instance.GetUIControlObject( prefabfpath, modulectrl );
				
				long controlval = 0;
				
				string msgcntkOrg = StringManager.Instance.GetOriginStringFromStringTable( modulecntk );
				// Only rows whose resolved text contains xxx, PASSEDVAL or CMG take the next
				// controlxxx value; other rows get 0. Example: controlxxx [7, 9] with row 1 plain,
				// row 2 containing xxx and row 3 containing CMG fills the rows with 0, 7 and 9.
				if( msgcntkOrg.Contains("xxx") || msgcntkOrg.Contains("PASSEDVAL") ||  msgcntkOrg.Contains("CMG") )
				{
					// When controlxxx is null or already used up, the row gets 0 and the index
					// does not move.
					if( controlxxx != null && controlidx < controlxxx.Count )
					{
						controlval = controlxxx[controlidx];
						if( CSUtils.IsDebug() ) 
						{
							Debug.Log("controlxxx par " + controlval + " i: " + i);
						}
						
						controlidx++;
					}
						
				}
				
				// The single-value overload wraps controlval into a one-element list before the
				// shared fill logic runs.
				UpdateControl( uiobj3, modulecntk, KeyVar, KeyValue, controlval );
			}
		}
		
		
		if( CSUtils.IsDebug() ) Debug.LogFormat( "<color={0}>Message Log ============================================================== </color>", Colors.silver );
		
		TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
	}
		
	/// <summary>
	/// Get-or-add UIContents on the control and store both keys on it, so the control carries the
	/// same keys the handler will receive.
	/// </summary>
	void SetUIContents( GameObject uigo, long KeyVarName, long KeyValue )
	{
		UIContents uicont = uigo.GetComponent<UIContents>();
		if( uicont == null ) uicont = uigo.AddComponent<UIContents>();
		uicont.SetKeyName(KeyVarName);
		uicont.SetKeyValue(KeyValue);
	}
	
	// 입력된 스크립트의 특수키 값을 대체합니다.
	protected void UpdateControl( GameObject uigo, string stringdata, long KeyVarName, long KeyValue, long par )
	{
		// Adapter for one parameter: builds a one-element list and defers to the list overload.
		List<long> xxxPar = new List<long>();
		xxxPar.Add( par );
		UpdateControl( uigo, stringdata, KeyVarName, KeyValue, xxxPar );
	}
	
	/// <summary>
	/// Fills one control: resolves the table key, substitutes placeholders from xxxPar and the
	/// keys, stores the keys on the control and passes the text with its script-name type to the
	/// control's NGUIUpdator.
	/// </summary>
	protected void UpdateControl( GameObject uigo, string stringdata, long KeyVarName, long KeyValue, List<long> xxxPar )
	{
		// Controls not found in the prefab are skipped silently, which lets a table row name
		// controls a prefab does not have.
		if( uigo == null ) return;
		
		// Activation happens before the text is known, so every control the table names for this
		// message is shown even if its text comes out empty.
		uigo.SetActive(true);
		uigo.transform.parent.gameObject.SetActive(true); // 부모까지 출력합니다.

		// This initial value is overwritten by the out parameter of MakeString below.
		ScriptNameType sntOO = ScriptNameType.StringName;
		string cntsOriginal = StringManager.Instance.GetOriginStringFromStringTable( stringdata );

		string debugmessage = string.Format("<color={0}>Message Data   :   {1} ,   {2} </color>", Colors.silver, stringdata, cntsOriginal);
		if( CSUtils.IsDebug() ) Debug.LogFormat( debugmessage);
		string tmp2 = StringManager.Instance.MakeString(cntsOriginal, xxxPar, KeyVarName, KeyValue, out sntOO);

		// Both outcomes store the keys on the control, and an empty result still reaches
		// UpdateNGUIControl below.
		if( string.IsNullOrEmpty(tmp2) )
		{
			SetUIContents( uigo, KeyVarName, KeyValue );
		}
		else
		{
			SetUIContents( uigo, KeyVarName, KeyValue );
		}

		// The text and the script-name type that MakeString reported go together to the control's
		// NGUIUpdator.
		GetMyNGUIUpdator(uigo).UpdateNGUIControl( uigo, sntOO, tmp2 );
	}
	/// <summary>
	/// Decodes a server message packet: a varint32 message number, then three count-prefixed lists
	/// of varint64 values for title, contents and control parameters, in that order. Example:
	/// values 7, 2, 10, 20, 0, 1, 5 give number 7, titles [10, 20], contents [] and controls [5].
	/// </summary>
	public void OnMessageFromServer( int length, byte[] buffer )
	{
			int offset	= 0;
			// Reading starts at offset 0 of buffer; the length argument does not limit the reads.
			CInputBuffer stream = new CInputBuffer(buffer, offset);
			
			int __0_msg_id		= stream.ReadVarint32();
			int __1_par_Count	= stream.ReadVarint32();
			
			List<long> parxxx = new List<long>();
			
			// A zero or negative count skips the loop and leaves an empty list.
			if( __1_par_Count > 0 )
			{
				for( int i = 0 ; i < __1_par_Count ; i++ ) // __1_par_Count번만큼
				{
					// Each value is read as varint64 and cast to long, appended in wire order.
					long tmp = (long)stream.ReadVarint64();
					parxxx.Add( tmp );
					if( CSUtils.IsDebug() ) Debug.Log("par " + tmp + " index: " + (i+1));
				}
			}
			
			// The contents count follows directly after the last title value, so the reads must
			// stay in this order.
			int contentsxxxCount	= stream.ReadVarint32();
			if( CSUtils.IsDebug() ) Debug.Log("contentsxxxCount " + contentsxxxCount);
			List<long> contentsxxx = new List<long>();

			if( contentsxxxCount > 0 )
			{
				for( int i = 0 ; i < contentsxxxCount ; i++ ) // contentsxxxCount번만큼
				{
					long tmp = (long)stream.ReadVarint64();
					contentsxxx.Add( tmp );
				}
			}

			
			int controlxxxCount	= stream.ReadVarint32();
			List<long> controlxxx = new List<long>();

			if( controlxxxCount > 0 )
			{
				for( int i = 0 ; i < controlxxxCount ; i++ ) // controlxxxCount번만큼
				{
					long tmp = (long)stream.ReadVarint64();
					controlxxx.Add( tmp );
					
				}
			}

			// The numeric ID is translated to the table's string ID; numbers with no name are
			// logged in debug builds and dropped.
			string msgID = TSingleton<CSDicDataManager>.Instance.GetMessageName( __0_msg_id );
			
			// Server parameters go in as titles, contents and controls; server messages carry no
			// keys, so their handlers receive 0 for both.
			if ( msgID != null )
				OnMessage( msgID, 0, 0, parxxx ,contentsxxx, controlxxx );
			else
			{
				if( CSUtils.IsDebug() ) Debug.LogError("msgid is null " + __0_msg_id );
			}
	}

	// 나에게 메세지
	public void OnMessage_SkillEnable(long a_CMDUID, long a_SkillIndex, bool a_IsState)
	{
		// Queues a skill-state text box whose only content parameter is the skill's TID, resolved
		// from the commander UID and the skill slot index.
		long skill_tid = CSCMDBasicInfo.Instance.GetSkillTID(a_CMDUID, a_SkillIndex);

		List<long> parxxx = new List<long>();
		parxxx.Add(skill_tid);

		// 스킬 활성화
		if( a_IsState == true ) Instance.OnMessage("TEXTBOX_SKILL_ACTIVE", 0, 0, null, parxxx, null );
		// 스킬 사용 실패
		else Instance.OnMessage("TEXTBOX_SKILL_DEACTIVE", 0, 0, null, parxxx, null );
	}

	/// <summary>
	/// Bypasses the queue and the message table: a localized string goes straight to the text queue
	/// with font size 24 and sound ID 0.
	/// </summary>
	public void OnMessage_LeaderCommander( long a_CMDUID )
	{
		// 촌장 알림
		string msgL = CSUtils.GetLocalString("MsgSystem2__1");
		TSingleton<CSTextQueue>.Instance.AddQueue(msgL, Vector3.zero, Color.white, 4.0f, 0, 170, 24, 0L );
		TSingleton<CSTextQueue>.Instance.PlayQueue();
	}


	
	//------------------------------------------------------------------------------
	// 핸들러 및 콜백 함수
	void InitBtnHandler()
	{
		// Registers one handler per message ID. Dictionary.Add throws on a duplicate key, so each
		// ID may appear only once. An ID missing here, such as SYS_LACK_GOLDMIX that
		// slot-extension handlers enqueue, is still closed and dequeued on a press but runs no
		// callback.
		MsgHandlerFns.Add("SYS_NOT_YET", OnSYS_POP_NOT_YET );
		MsgHandlerFns.Add("SYS_NOENTRY_CBT", OnSYS_NOENTRY_CBT );
		MsgHandlerFns.Add("POP_SQUAD_ARRANGE_EXCEED", OnSYS_POP_SQUAD_ARRANGE_EXCEED );
		MsgHandlerFns.Add("POP_SQUAD_ARRANGE_SAMECHAMP", OnSYS_POP_SQUAD_ARRANGE_SAMECHAMP );
		MsgHandlerFns.Add("POP_NEED_UPDATE", OnSYS_POP_NEED_UPDATE );
		MsgHandlerFns.Add("POP_EXIT_CONFIRM", OnSYS_POP_EXIT_CONFIRM );
		MsgHandlerFns.Add("SYS_SERVER_MATINTENANCE", OnSYS_SERVER_MATINTENANCE );
		MsgHandlerFns.Add("SYS_VERSION_UPDATE", OnSYS_VERSION_UPDATE );
		MsgHandlerFns.Add("SYS_DATA_DOWNLOAD", OnSYS_POP_DATA_DOWNLOAD );
		MsgHandlerFns.Add("SYS_VOICE_CONTI_DOWNLOAD", OnSYS_VOICE_CONTI_DOWNLOAD );
		MsgHandlerFns.Add("SYS_VOICE_DOWNLOAD", OnSYS_VOICE_DOWNLOAD );
		MsgHandlerFns.Add("SYS_DOWNLOAD_CANCEL", OnSYS_DOWNLOAD_CANCEL );
		MsgHandlerFns.Add("SYS_NAT_CLOSE", OnSYS_POP_NAT_CLOSE );
		MsgHandlerFns.Add("POP_PLAYER_LEVEL_UP", OnSYS_POP_PLAYER_LEVEL_UP );
		MsgHandlerFns.Add("POP_CHAMP_LEVEL_UP", OnSYS_POP_CHAMP_LEVEL_UP );
		MsgHandlerFns.Add("POP_BUILDING_SHOP_PURCHASE_CONFRIM", OnSYS_POP_BUILDING_SHOP_PURCHASE_CONFRIM );
		MsgHandlerFns.Add("POP_BUILDING_SHOP_LACK_GOLD", OnSYS_POP_BUILDING_SHOP_LACK_GOLD );
		MsgHandlerFns.Add("POP_BUILDING_SHOP_LACK_RUBY", OnSYS_POP_BUILDING_SHOP_LACK_RUBY );
		MsgHandlerFns.Add("POP_BUILDING_SHOP_LACK_FAME", OnSYS_POP_BUILDING_SHOP_LACK_FAME );
		MsgHandlerFns.Add("POP_BUILDING_SHOP_LACK_ITEM", OnSYS_POP_BUILDING_SHOP_LACK_ITEM );
		MsgHandlerFns.Add("SYS_LACK_SILVER", OnSYS_POP_LACK_SILVER );
		MsgHandlerFns.Add("SYS_LACK_GOLD", OnSYS_POP_LACK_GOLD );
		MsgHandlerFns.Add("POP_LACK_AETHER", OnSYS_POP_LACK_AETHER );
		MsgHandlerFns.Add("POP_LACK_INGERDIENT", OnSYS_POP_LACK_INGERDIENT );
		MsgHandlerFns.Add("SYS_LACK_MILITARY", OnSYS_POP_LACK_MILITARY );
		MsgHandlerFns.Add("SYS_LACK_SWEEP_ITEM", OnSYS_POP_LACK_SWEEP_ITEM );
		MsgHandlerFns.Add("SYS_LACK_GUILDMONEY", OnSYS_LACK_GUILDMONEY );
		MsgHandlerFns.Add("SYS_RAID_NOTICKET", OnSYS_POP_RAID_NOTICKET );
		MsgHandlerFns.Add("SYS_LACK_REINFORCE_MATERIAL", OnSYS_LACK_REINFORCE_MATERIAL );
		MsgHandlerFns.Add("SYS_LACK_PROMOTION_MATERIAL", OnSYS_LACK_PROMOTION_MATERIAL );
		MsgHandlerFns.Add("SYS_LACK_ENCHANT_MATERIAL", OnSYS_LACK_ENCHANT_MATERIAL );
		MsgHandlerFns.Add("SYS_ITEM_EQUIP", OnSYS_ITEM_EQUIP );
		// The key and the handler name differ here; the handler compares against this key, not
		// against its own name.
		MsgHandlerFns.Add("SYS_USERSKILL_NOPOINT", OnSYS_POP_TSKILL_INITIALIZE );
		MsgHandlerFns.Add("SYS_CMD_SLOT_EXTEND_MEAN", OnSYS_POP_EXPAND_CHAMP_SLOT );
		MsgHandlerFns.Add("SYS_CMD_SLOT_MAX_MEAN", OnSYS_POP_CHAMP_SLOT_MAX );
		MsgHandlerFns.Add("POP_CHAMP_NEED_MAIN_CHAMP", OnSYS_POP_CHAMP_NEED_MAIN_CHAMP );
		MsgHandlerFns.Add("SYS_CMD_NEED_MATERIAL_CMD", OnSYS_POP_CHAMP_NEED_SUB_CHAMP );
		MsgHandlerFns.Add("POP_CHAMP_LOCK", OnSYS_POP_CHAMP_LOCK );
		MsgHandlerFns.Add("SYS_WARN_EQUIP_ALREADY", OnSYS_POP_CHAMP_EQUIP_ITEM );
		MsgHandlerFns.Add("POP_CHAMP_HIRED", OnSYS_POP_CHAMP_HIRED );

		MsgHandlerFns.Add("POP_CHAMP_PUP_CONFIRM", OnSYS_POP_CHAMP_PUP_CONFIRM );
		MsgHandlerFns.Add("POP_CHAMP_PUP_LACK_RESOURCE", OnSYS_POP_CHAMP_PUP_LACK_RESOURCE );
		MsgHandlerFns.Add("POP_CHAMP_PUP_WARN_HIGH", OnSYS_POP_CHAMP_PUP_WARN_HIGH );
		MsgHandlerFns.Add("POP_CHAMP_PUP_MAXPUP", OnSYS_POP_CHAMP_PUP_MAXPUP );

		MsgHandlerFns.Add("POP_CHAMP_EVO_CONFIRM", OnSYS_POP_CHAMP_EVO_CONFIRM );
		MsgHandlerFns.Add("POP_CHAMP_EVO_LACK_RESOURCE", OnSYS_POP_CHAMP_EVO_LACK_RESOURCE );
		MsgHandlerFns.Add("POP_CHAMP_EVO_LACK_CHAMP", OnSYS_POP_CHAMP_EVO_LACK_CHAMP );
		MsgHandlerFns.Add("POP_CHAMP_EVO_WARN_PUP", OnSYS_POP_CHAMP_EVO_WARN_PUP );
		MsgHandlerFns.Add("POP_CHAMP_EVO_MAX_GRADE", OnSYS_POP_CHAMP_EVO_MAX_GRADE );
		MsgHandlerFns.Add("POP_CHAMP_EVO_NEED_PUP", OnSYS_POP_CHAMP_EVO_NEED_PUP );
		MsgHandlerFns.Add("POP_CHAMP_EVO_NEED_SAME_GRADE", OnSYS_POP_CHAMP_EVO_NEED_SAME_GRADE );

		MsgHandlerFns.Add("SYS_ITEM_UNEQUIP", OnSYS_POP_ITEM_UNEQUIP );
		MsgHandlerFns.Add("POP_ITEM_EQUIPT_DESTROY", OnSYS_POP_ITEM_EQUIPT_DESTROY );
		MsgHandlerFns.Add("SYS_ITEM_UNEQUIP_ALL", OnSYS_POP_ITEM_UNEQUIP_ALL );

		MsgHandlerFns.Add("SYS_JEWEL_SLOT_EXTEND", OnSYS_JEWEL_SLOT_EXTEND );
		MsgHandlerFns.Add("SYS_JEWEL_EQUIP_ALREADY", OnSYS_JEWEL_EQUIP_ALREADY );
		MsgHandlerFns.Add("SYS_JEWEL_DECOMPOSITION", OnSYS_JEWEL_DECOMPOSITION );

		MsgHandlerFns.Add("SYS_FORMATION_CLEAR", OnSYS_POP_FORMATION_CLEAR );

		MsgHandlerFns.Add("SYS_CMD_MOS_CHANGE_RESULT", OnSYS_POP_CHAMP_MOS_CHANGE_RESULT );
		MsgHandlerFns.Add("POP_CHAMP_MOS_CCHANGE_NEED_SELECT", OnSYS_POP_CHAMP_MOS_CCHANGE_NEED_SELECT );
		MsgHandlerFns.Add("SYS_CMD_MOSTYPE_CHANGE_CONFIRM", OnSYS_POP_CMD_MOSTYPE_CHANGE_CONFIRM );
		MsgHandlerFns.Add("SYS_CMD_MOSTYPE_CHANGE_WARNING", OnSYS_POP_CMD_MOSTYPE_CHANGE_WARNING );
		MsgHandlerFns.Add("SYS_CMD_SKILL_CHANGE_RESULT", OnSYS_POP_CHAMP_SSKILL_CHANGE_RESULT );
		
		MsgHandlerFns.Add("POP_CHAMP_REPRESENT_CHAMP_SELL", OnSYS_POP_CHAMP_REPRESENT_CHAMP_SELL );
		MsgHandlerFns.Add("POP_CHAMP_LOCK_CHAMP_SELL", OnSYS_POP_CHAMP_LOCK_CHAMP_SELL );
		MsgHandlerFns.Add("POP_CHAMP_SELL_WARN_HIGH", OnSYS_POP_CHAMP_SELL_WARN_HIGH );
		MsgHandlerFns.Add("POP_CHAMP_SELL_CONFRIM", OnSYS_POP_CHAMP_SELL_CONFRIM );

		MsgHandlerFns.Add("SYS_ITEM_SLOT_EXTEND_MEAN", OnSYS_POP_ITEM_SLOT_EXTEND_MEAN );
		MsgHandlerFns.Add("SYS_ITEM_SLOT_MAX_MEAN", OnSYS_POP_ITEM_SLOT_MAX_MEAN );
		
		MsgHandlerFns.Add("SYS_ITEM_SLOT_EXTEND", OnSYS_POP_ITEM_SLOT_EXTEND );
		MsgHandlerFns.Add("SYS_ITEM_SLOT_MAX", OnSYS_POP_ITEM_SLOT_MAX );
		MsgHandlerFns.Add("POP_INVEN_NEED_ARSENAL", OnSYS_POP_INVEN_NEED_ARSENAL );
		MsgHandlerFns.Add("POP_EXPAND_ITEM_SLOT", OnSYS_POP_EXPAND_ITEM_SLOT );
		MsgHandlerFns.Add("POP_ITEM_NEED_SELECT", OnSYS_POP_ITEM_NEED_SELECT );
		
		MsgHandlerFns.Add("POP_ITEM_SELL_CONFIRM", OnSYS_POP_ITEM_SELL_CONFIRM );
		MsgHandlerFns.Add("POP_ITEM_SELL_WARN", OnSYS_POP_ITEM_SELL_WARN );
		MsgHandlerFns.Add("SYS_WARN_ITEM_SELL_CONFIRM", OnSYS_POP_ITEM_GROUP_SELL_CONFIRM );
		MsgHandlerFns.Add("POP_ITEM_GROUP_SELL_WARN", OnSYS_POP_ITEM_GROUP_SELL_WARN );
		
		MsgHandlerFns.Add("POP_ITEM_DISMANTLE_CONFIRM", OnSYS_POP_ITEM_DISMANTLE_CONFIRM );
		MsgHandlerFns.Add("POP_ITEM_DISMANTLE_WARN", OnSYS_POP_ITEM_DISMANTLE_WARN );
		MsgHandlerFns.Add("SYS_ITEM_DISMANTLE_CONFIRM", OnSYS_POP_ITEM_GROUP_DISMANTLE_CONFIRM );
		MsgHandlerFns.Add("POP_ITEM_GROUP_DISMANTLE_WARN", OnSYS_POP_ITEM_GROUP_DISMANTLE_WARN );
		
		MsgHandlerFns.Add("POP_ITEM_IMPROVE_LACK_RESOURCE", OnSYS_POP_ITEM_IMPROVE_LACK_RESOURCE );
		MsgHandlerFns.Add("POP_ITEM_ENHANCE_LACK_RESOURCE", OnSYS_POP_ITEM_ENHANCE_LACK_RESOURCE );
		MsgHandlerFns.Add("SYS_ITEM_ENHANCE_CONFIRM", OnSYS_POP_ITEM_ENHANCE_CONFIRM );
		MsgHandlerFns.Add("POP_ITEM_REMODEL_LACK_RESOURCE", OnSYS_POP_ITEM_REMODEL_LACK_RESOURCE );
		MsgHandlerFns.Add("POP_ITEM_REMODEL_CONFIRM_2", OnSYS_POP_ITEM_REMODEL_CONFIRM_2 );
		MsgHandlerFns.Add("SYS_ITEM_REMODEL_FIXED", OnSYS_POP_ITEM_REMODEL_CANT_SELECT );
		MsgHandlerFns.Add("POP_ITEM_MNF_CONFIRM", OnSYS_POP_ITEM_MNF_CONFIRM );
		MsgHandlerFns.Add("POP_ITEM_MNF_NEED_MAIN_ITEM", OnSYS_POP_ITEM_MNF_NEED_MAIN_ITEM );
		MsgHandlerFns.Add("POP_ITEM_IMPROVE_COMPLETE", OnSYS_POP_ITEM_IMPROVE_COMPLETE );
		MsgHandlerFns.Add("POP_ITEM_ENHANCE_COMPLETE", OnSYS_POP_ITEM_ENHANCE_COMPLETE );
		MsgHandlerFns.Add("SYS_ITEM_REMODEL_RESULT", OnSYS_POP_ITEM_REMODEL_OPTION_CHANGE );
		MsgHandlerFns.Add("POP_ITEM_MNF_ITEM_OBTAIN", OnSYS_POP_ITEM_MNF_ITEM_OBTAIN );
		
		MsgHandlerFns.Add("SYS_ITEM_IMPROVE_MAX", OnSYS_POP_ITEM_IMPROVE_MAX );
		MsgHandlerFns.Add("SYS_ITEM_GROWTH_MAX", OnSYS_POP_ITEM_MAX_GROWTH );

		
		MsgHandlerFns.Add("SYS_PDUN_AVAILABLE_NOTICE", OnSYS_POP_PDUN_AVAILABLE_NOTICE );
		
		MsgHandlerFns.Add("GSYS_DUNGEON_EXIT", OnSYS_POP_DUNGEON_EXIT );
		MsgHandlerFns.Add("SYS_PDUNGEON_COUNT_OVER", SYS_PDUNGEON_COUNT_OVER );
		MsgHandlerFns.Add("SYS_DUNGEON_NOT_TODAY", OnSYS_POP_DUNGEON_NOT_TODAY );
		MsgHandlerFns.Add("SYS_DUNGEON_COUNT_OVER", OnSYS_POP_DUNGEON_COUNT_OVER );
		
		MsgHandlerFns.Add("SYS_BATTLE_CONTINUE", OnSYS_POP_BATTLE_CONTINUE );
		MsgHandlerFns.Add("POP_STAR_EFFECT_OPEN", OnSYS_POP_STAR_EFFECT_OPEN );

		

		MsgHandlerFns.Add("GSYS_APPLICANT", OnSYS_POP_GLD_JOIN_3 );
		MsgHandlerFns.Add("GSYS_WITHDRAW", OnSYS_POP_GLD_WITHDRAW );
		MsgHandlerFns.Add("GSYS_BREAK_CONFIRM", OnSYS_POP_GLD_BREAK_3 );
		MsgHandlerFns.Add("GSYS_BANISH", OnSYS_POP_GLD_BANISH );
		MsgHandlerFns.Add("GSYS_DELEGATE", OnSYS_POP_GLD_DELEGATE );
		MsgHandlerFns.Add("GSYS_POSITION_CHANGE", OnSYS_POP_GLD_RANK_CHANGE_2 );
		MsgHandlerFns.Add("GSYS_WATING_ACCEPT", OnSYS_POP_GLD_STATE_CHANGE_1 );
		MsgHandlerFns.Add("GSYS_CAPACITY_LACK", OnSYS_POP_GLD_STATE_CHANGE_2 );
		
		MsgHandlerFns.Add("SYS_TROOP_CLOSE", OnSYS_POP_TROOP_CLOSE );
		MsgHandlerFns.Add("SYS_USE_FAIL", OnSYS_POP_USE_FAIL_1 );
		MsgHandlerFns.Add("POP_CMD_ALERT_HIGHGRADE", OnSYS_POP_CMD_ALERT_HIGHGRADE );
		MsgHandlerFns.Add("POP_CMD_ALERT_POWERUPCMD", OnSYS_POP_CMD_ALERT_POWERUPCMD );
		
		MsgHandlerFns.Add("SYS_AWAKENING_EXCESS", SYS_AWAKENING_EXCESS );
		MsgHandlerFns.Add("SYS_ITEM_NO_IMPROVE", SYS_ITEM_NO_IMPROVE );
		MsgHandlerFns.Add("SYS_ITEM_NO_UPGRADE", SYS_ITEM_NO_UPGRADE );
		MsgHandlerFns.Add("SYS_ITEM_NO_UPGRADE_MYTHIC", SYS_ITEM_NO_UPGRADE_MYTHIC );
		MsgHandlerFns.Add("SYS_ITEM_NO_REMODEL", SYS_ITEM_NO_REMODEL );
		MsgHandlerFns.Add("SYS_ITEM_NO_MORE_UPGRADE", SYS_ITEM_NO_MORE_UPGRADE );
		MsgHandlerFns.Add("SYS_ITEM_REMODEL_CONFIRM", SYS_ITEM_REMODEL_CONFIRM );
		MsgHandlerFns.Add("SYS_ITEM_REMODEL_CONFIRM2", SYS_ITEM_REMODEL_CONFIRM2 );
		MsgHandlerFns.Add("SYS_ITEM_REMODEL_NEED_SELECT", SYS_ITEM_REMODEL_NEED_SELECT );
		MsgHandlerFns.Add("SYS_ITEM_NO_SMT_MAX", SYS_ITEM_NO_SMT_MAX );
		MsgHandlerFns.Add("SYS_REMODEL_ITEM_GOLD", SYS_REMODEL_ITEM_GOLD );
		MsgHandlerFns.Add("SYS_REMODEL_ITEM_GOLD_SPECIAL", SYS_REMODEL_ITEM_GOLD_SPECIAL );
		MsgHandlerFns.Add("SYS_ITEM_REMODEL_VALUEONLY", SYS_ITEM_REMODEL_VALUEONLY );
		MsgHandlerFns.Add("SYS_ITEM_REMODEL", SYS_ITEM_REMODEL );
		MsgHandlerFns.Add("SYS_LACK_MILITARY_2", SYS_LACK_MILITARY_2 );
		MsgHandlerFns.Add("SYS_CMD_SLOT_EXTEND", SYS_CMD_SLOT_EXTEND );
		MsgHandlerFns.Add("SYS_CMD_ENGAGE_RESULT", SYS_CMD_ENGAGE_RESULT );
		MsgHandlerFns.Add("SYS_RESOURCE_BUY_ORDER", SYS_RESOURCE_BUY_ORDER );
		MsgHandlerFns.Add("SYS_MTM_BUY_ORDER", SYS_MTM_BUY_ORDER );
		MsgHandlerFns.Add("SYS_LOGIN_FAIL_DISCORD", SYS_LOGIN_FAIL_DISCORD );
		
		// Both double-login handlers decide on the button type alone and do not compare MSGS_ID.
		MsgHandlerFns.Add("SYS_LOGOUT_DOUBLECONNECT", OnPOP_ERROR_DOUBLELOGIN_DISCONNECT );
		MsgHandlerFns.Add("SYS_LOGOUT_NETWORK_ERROR", SYS_LOGOUT_NETWORK_ERROR );
		MsgHandlerFns.Add("SYS_LOGIN_DOUBLECONNET_IN", OnPOP_ERROR_DOUBLELOGIN_CONNECT );
		MsgHandlerFns.Add("SYS_ERROR_DISCONNECT_GAMESERVER", OnSYS_ERROR_DISCONNECT_GAMESERVER );
		MsgHandlerFns.Add("SYS_ERROR_DISCONNECT_SLEEPOVER", OnSYS_ERROR_DISCONNECT_SLEEPOVER );
		
		MsgHandlerFns.Add("SYS_LOGOUT_NOTICE", OnSYS_LOGOUT_NOTICE );
		MsgHandlerFns.Add("SYS_LOGOUT_NOTICE_2", OnSYS_LOGOUT_NOTICE_2 );
		MsgHandlerFns.Add("SYS_CHANGE_NOTICE", OnSYS_CHANGE_NOTICE );
		
		MsgHandlerFns.Add("SYS_CONSUM_CASHPOINT", SYS_CONSUM_CASHPOINT );
		MsgHandlerFns.Add("SYS_CONSUM_SILVER", SYS_CONSUM_SILVER );
		MsgHandlerFns.Add("SYS_CONSUM_GOLD", SYS_CONSUM_GOLD );
		MsgHandlerFns.Add("SYS_CONSUM_GOLDMIX", SYS_CONSUM_GOLDMIX );
		MsgHandlerFns.Add("SYS_CONSUM_SILVERCHECK", SYS_CONSUM_SILVERCHECK );
		MsgHandlerFns.Add("SYS_CONSUM_ITEM", SYS_CONSUM_ITEM );
		
		MsgHandlerFns.Add("SYS_FORMATION_WARN_LACK_CMD", SYS_FORMATION_WARN_LACK_CMD );
		MsgHandlerFns.Add("SYS_SWEEP_CONFIRM", SYS_SWEEP_CONFIRM );
		MsgHandlerFns.Add("SYS_BATTLE_EXIT_WARNING", SYS_BATTLE_EXIT_WARNING );
		
		MsgHandlerFns.Add("SYS_MAIL_WARN_RECEIVE_USER", SYS_MAIL_WARN_RECEIVE_USER );
		MsgHandlerFns.Add("SYS_MAIL_WARN_NO_SELFMAIL", SYS_MAIL_WARN_NO_SELFMAIL );

		MsgHandlerFns.Add("SYS_DUNGEON_NOSUPPRESS", SYS_DUNGEON_NOSUPPRESS );
		MsgHandlerFns.Add("SYS_DUNGEON_EXIT_BUTTON", SYS_DUNGEON_EXIT_BUTTON );
		MsgHandlerFns.Add("SYS_DUNGEON_LACK_FORCE", SYS_DUNGEON_LACK_FORCE );

		MsgHandlerFns.Add("GWARSYS_REENTRY_WARNING", OnGWARSYS_REENTRY_WARNING );

		MsgHandlerFns.Add("SYS_MILEAGE_FULL", OnSYS_MILEAGE_FULL );
		MsgHandlerFns.Add("SYS_SPIRIT_CONFIRM", OnSYS_SPIRIT_CONFIRM );
		
		MsgHandlerFns.Add("SYS_LOGOUT_BANISHMENT", SYS_LOGOUT_BANISHMENT );
		MsgHandlerFns.Add("SYS_CONNECTFAIL_BLOCK_ACCOUNT", SYS_CONNECTFAIL_BLOCK_ACCOUNT );

		MsgHandlerFns.Add("SYS_CONNECTFAIL_SERVER_NORESPOND", SYS_CONNECTFAIL_SERVER_NORESPOND );

		MsgHandlerFns.Add("SYS_CASTLEWAR_EXIT", SYS_CASTLEWAR_EXIT );

		MsgHandlerFns.Add("SYS_CLOSED_SHARESERVER", OnSYS_POP_CLOSED_SHARESERVER );
		MsgHandlerFns.Add("SYS_LIMIT_LEVEL_SHARESERVER", OnSYS_POP_LIMIT_LEVEL_SHARESERVER );
		
		MsgHandlerFns.Add("CHANCE_MSG_ASSIGNMENT_EXPAND_BTN", On_CHANCE_MSG_ASSIGNMENT_EXPAND_BTN);
		MsgHandlerFns.Add("CHANCE_MSG_REGISTER_CANCEL_BTN", On_CHANCE_MSG_REGISTER_CANCEL_BTN);
		MsgHandlerFns.Add("CHANCE_MSG_RENEW_BTN", On_CHANCE_MSG_RENEW_BTN);
		MsgHandlerFns.Add("CHANCE_MSG_RENEW_DEFICIENT", On_CHANCE_MSG_RENEW_DEFICIENT);
		MsgHandlerFns.Add("SYS_CHANCE_FORCEGAIN", On_SYS_CHANCE_FORCEGAIN);
		
		MsgHandlerFns.Add("SYS_City_BUY_COUNT", On_SYS_City_BUY_COUNT);
	}
	
	// 1
	void OnSYS_System(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		// Logs the button type in debug builds; the select and cancel branches do nothing.
		if( CSUtils.IsDebug() ) Debug.Log("OnSYS_System btnType:" + btnType );
		
		if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
		{
			
		}
		else 
		if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
		{
			
		}
	}
	
	// 1
	void OnSYS_POP_1(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_1" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	// 2
	void OnSYS_POP_2(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
		{
			
		}
		else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
		{
			
		}
	}
	
	// 3
	void OnSYS_POP_NOT_YET(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue )
	{
		// Handlers re-check MSGS_ID against a fixed string. For a handler reached through
		// MsgHandlerFns, the ID passed in is the key it was looked up by; this one takes no action
		// for any button.
		if( MSGS_ID == "SYS_NOT_YET" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 준비중 메시지는 풀다운 유무 체크하지 않음
				
				// Nothing
			}
		}
	}
	
	void OnSYS_NOENTRY_CBT(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_NOENTRY_CBT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// Confirm ends the application.
				Application.Quit();
			}
		}
	}
	
	// 3
	void OnSYS_POP_NEED_UPDATE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_NEED_UPDATE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// Confirm ends the application.
				Application.Quit();
			}
		}
	}
	
	// 3
	void OnSYS_POP_EXIT_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_EXIT_CONFIRM" )
		{
			// Only SELECT exits; CANCEL lets the popup close with no further action.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 게임 나가기
				Application.Quit();
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_SERVER_MATINTENANCE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_SERVER_MATINTENANCE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// Confirm quits; the other two buttons only close the popup.
				Application.Quit();
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
		// 3
	void OnSYS_VERSION_UPDATE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_VERSION_UPDATE" )
		{
			// Both buttons end in Application.Quit; SELECT first opens the app URL from the bundle
			// manager's version info.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				string url = string.Empty;

					// AppUrl is read at press time, so it reflects the version info the bundle
					// manager holds at that moment.
					url = TSingleton<CSBundleManager>.Instance._AppVersionInfo.AppUrl;
				
				Application.OpenURL(url);
				Application.Quit();
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				Application.Quit();
			}
		}
	}
	
	// 3
	void OnSYS_POP_DATA_DOWNLOAD(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_DATA_DOWNLOAD" )
		{
			// SELECT switches to the download scene; CANCEL quits, so declining the data download
			// does not lead back into the game.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.DOWNLOAD);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				Application.Quit();
			}
		}
	}

	// 3
	void OnSYS_VOICE_CONTI_DOWNLOAD(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		// Both choices leave the current scene: SELECT goes to the download scene, CANCEL goes
		// back to the login scene.
		if( MSGS_ID == "SYS_VOICE_CONTI_DOWNLOAD" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 필수 다운로드 해야하므로 다운로드 페이지로
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.DOWNLOAD);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 로그인 씬으로
				TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOGIN);
			}
		}
	}

	// 3
	void OnSYS_VOICE_DOWNLOAD(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_VOICE_DOWNLOAD" )
		{
			// SELECT starts the extra bundle download, then opens screen s2_2 and initializes it
			// when UIOpen returns it.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 기타 이미지 다운로드 시작
				TSingleton<CSBundleManager>.Instance.StartEtcDownloadBundle();
				
				// The cast expects s2_2's manager to be a CSS2_2; a null return from UIOpen skips
				// InitUI.
				CSS2_2 ui = (CSS2_2)TSingleton<UIPrefabManager>.Instance.UIOpen("s2_2", true, true);
				if( ui != null )
				{
					ui.InitUI();
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 다음 메시지로
			}
		}
	}
	
	void OnSYS_DOWNLOAD_CANCEL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_DOWNLOAD_CANCEL" )
		{
			// Stops the extra download started by OnSYS_VOICE_DOWNLOAD and closes its s2_2 screen.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 다운로드 중단
				TSingleton<CSBundleManager>.Instance.StopEtcDownloadBundle();
				TSingleton<UIPrefabManager>.Instance.UIDelete("s2_2");
				
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 다음 메시지로
			}
		}
	}
	
	void OnSYS_POP_PLAYER_LEVEL_UP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_PLAYER_LEVEL_UP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_CHAMP_LEVEL_UP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_LEVEL_UP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	//s11_1
	void OnSYS_POP_LACK_SILVER(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_SILVER" )
		{
			// Closes g12_2 first if its manager exists, then opens the GOLD store.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//스토어 연결
				if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g12_2") )
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("g12_2");	
				}
				
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	//s11_1
	void OnSYS_POP_LACK_GOLD(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_GOLD" )
		{
			// Same flow as SYS_LACK_SILVER but opens the CASH store.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//스토어 연결
				if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g12_2") )
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("g12_2");	
				}
				
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.CASH, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_POP_LACK_AETHER(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_LACK_AETHER" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
			}
		}
	}
	
	//s11_1
	void OnSYS_POP_LACK_INGERDIENT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_LACK_INGERDIENT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
			}
		}
	}
	
	// s11_1
	void OnSYS_POP_LACK_MILITARY(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_MILITARY" )
		{
			// SELECT opens the GOLD store; CANCEL does nothing.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	//s11_1
	void OnSYS_POP_LACK_SWEEP_ITEM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_SWEEP_ITEM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//스토어 연결
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	
	//s11_1
	//길드자금 부족
	void OnSYS_LACK_GUILDMONEY(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_GUILDMONEY" )
		{
			// When g28_1 is active, IsPrevOpenShop is set with GUILD as both the shop and list
			// type before the store opens.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//스토어 연결
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g28_1") )
				{
					// 메세지 닫고 현재의 스토어를 저장해두고 버튼 누르면 다시 복구
					CSPlayer.Instance.IsPrevOpenShop = true;

					CSPlayer.Instance.PrevShopType = BillingShopType.GUILD;
					CSPlayer.Instance.PrevShopListType = ShopListType.GUILD;
				}

				// The ITEM_MATERIAL store opens whether or not g28_1 was active.
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.ITEM_MATERIAL, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_POP_RAID_NOTICKET(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_RAID_NOTICKET" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// SELECT opens the guild store with the guild list.
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GUILD, ShopListType.GUILD);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_LACK_REINFORCE_MATERIAL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_REINFORCE_MATERIAL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//스토어 연결
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.ITEM_MATERIAL, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_LACK_PROMOTION_MATERIAL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_PROMOTION_MATERIAL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//스토어 연결
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.ITEM_MATERIAL, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_LACK_ENCHANT_MATERIAL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_ENCHANT_MATERIAL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//스토어 연결
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.ITEM_MATERIAL, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_ITEM_EQUIP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_EQUIP" )
		{
			// SELECT forwards to g6_2's RequestEquip only while g6_2 is active.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g6_2") )
				{
					CSG6_2 uimanager = (CSG6_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g6_2");
					uimanager.RequestEquip();
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void SYS_LACK_MILITARY_2(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LACK_MILITARY_2" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	//3
	void OnSYS_POP_TSKILL_INITIALIZE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_USERSKILL_NOPOINT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_Close(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
		{
			
		}
	}
	
	void OnSYS_POP_Select(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		switch ( btnType )
		{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
				break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL:
				break;
		}
	}
	
	void OnSYS_POP_NAT_CLOSE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_NAT_CLOSE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_SQUAD_ARRANGE_EXCEED(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_SQUAD_ARRANGE_EXCEED" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_SQUAD_ARRANGE_SAMECHAMP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_SQUAD_ARRANGE_SAMECHAMP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_BUILDING_SHOP_PURCHASE_CONFRIM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_BUILDING_SHOP_PURCHASE_CONFRIM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_POP_BUILDING_SHOP_LACK_GOLD(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_BUILDING_SHOP_LACK_GOLD" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_BUILDING_SHOP_LACK_RUBY(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_BUILDING_SHOP_LACK_RUBY" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_BUILDING_SHOP_LACK_FAME(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_BUILDING_SHOP_LACK_FAME" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_BUILDING_SHOP_LACK_ITEM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_BUILDING_SHOP_LACK_ITEM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	void OnSYS_POP_EXPAND_CHAMP_SLOT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_SLOT_EXTEND_MEAN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 슬롯확장은 문패에서만함.
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") )
				{
					// Gold is checked locally against DEF_CMD_SLOT_EXPAND_PRICE before requesting.
					// Example: 900 gold against a price of 1000 enqueues SYS_LACK_GOLDMIX instead;
					// 1000 or more sends the slot request.
					long myGold = CSPlayer.Instance.GetMyGold();
					long reqGold = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
					
					if( myGold >= reqGold )
					{
						TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_ADD_CMDSLOT();
					}
					else 
					{
						// Enqueued while this popup is still the queue head, so it is shown only
						// after OnButtonTouched dequeues the current entry.
						Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null );
					}
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_POP_CHAMP_SLOT_MAX(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_SLOT_MAX_MEAN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 당신은 최대 부관 슬롯 보유자입니다 안내 팝업의 확인 버튼
			}
		}
	}
	
	void OnSYS_POP_CHAMP_PUP_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_PUP_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 강화하기 버튼
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				
			}
		}
	}
	
	void OnSYS_POP_CHAMP_NEED_MAIN_CHAMP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_NEED_MAIN_CHAMP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 주 부관을 선택해주세요. 확인
			}
		}
	}
	
	void OnSYS_POP_CHAMP_NEED_SUB_CHAMP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_NEED_MATERIAL_CMD" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 재료 부관을 선택해주세요 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_LOCK(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_LOCK" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 이 부관은 잠금 상태입니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_EQUIP_ITEM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_WARN_EQUIP_ALREADY" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 해당 부관이 장비 중이던 아이템이 장착되어 있던 아이템에 합산해서 교환하고 새 부관을 장착한다

				bool show = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_15");
				// Asks g3_15 to equip over an already equipped item, only when that screen is
				// active and its manager is found.
				if( show )
				{
					CSG3_15 uimanager = (CSG3_15)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_15");
					if( uimanager )
					{
						uimanager.RequestEquipItemAlready();
					}
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 전체 취소
			}
		}
	}

	void OnSYS_POP_CHAMP_HIRED(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_HIRED" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 이미 고용한 부관입니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_PUP_LACK_RESOURCE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_PUP_LACK_RESOURCE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 필요한 재화가 부족합니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_PUP_WARN_HIGH(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_PUP_WARN_HIGH" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 현재 레벨보다 4레벨 이상 높은 보유자만 강화 가능합니다 강화하기
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				//강화하지 않기
			}
		}
	}

	void OnSYS_POP_CHAMP_PUP_MAXPUP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_PUP_MAXPUP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 최고 강화치 도달하셨습니다 강화하기
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				//강화하지 않기
			}
		}
	}

	void OnSYS_POP_CHAMP_EVO_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_EVO_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 진화하기 확인
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_CHAMP_EVO_LACK_RESOURCE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_EVO_LACK_RESOURCE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 필요한 재화가 부족합니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_EVO_LACK_CHAMP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_EVO_LACK_CHAMP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 재료 부관을 선택해주세요 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_EVO_WARN_PUP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_EVO_WARN_PUP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 강화치가 낮아도 진화할 수 있습니다 진화하기
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 진화 취소
			}
		}
	}

	void OnSYS_POP_CHAMP_EVO_MAX_GRADE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_EVO_MAX_GRADE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 해당 부관은 최고 등급 부관입니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_EVO_NEED_PUP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_EVO_NEED_PUP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 강화치가 부족합니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_EVO_NEED_SAME_GRADE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_EVO_NEED_SAME_GRADE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 새 부관은 같은 등급 부관입니다 확인
			}
		}
	}

	// [공용] 3
	void OnSYS_POP_ITEM_UNEQUIP(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_UNEQUIP" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// SELECT calls g3_14's release update when that manager exists; CANCEL does
				// nothing.
				if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g3_14") )
				{
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_14");
					if( uimanager != null )
					{
						((CSG3_14)uimanager).OnUpdateReleaseBtn();
					}
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_EQUIPT_DESTROY(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_EQUIPT_DESTROY" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 착용 중인 아이템은 파괴 되었습니다 확인
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_UNEQUIP_ALL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_UNEQUIP_ALL" )
		{
			// SELECT unequips all items through g3_10 when that screen is active and its manager
			// is found.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 부관의 모든 아이템을 장착하게 변경되었습니다. 확인
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_10") )
				{
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_10");
					if( uimanager != null )
					{
						((CSG3_10)uimanager).UnequipAllItem();
					}
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 부관 장착 아이템 취소
			}
		}
	}

	void OnSYS_JEWEL_SLOT_EXTEND(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_JEWEL_SLOT_EXTEND" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// SELECT requests the jewel slot opening through g3_32 when that screen is active.
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_32") )
				{
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_32");
					if( uimanager != null )
					{
						((CSG3_32)uimanager).RequestSlotOpen();
					}
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_JEWEL_EQUIP_ALREADY(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_JEWEL_EQUIP_ALREADY" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				//해당 아이템이 장비중이던 아이템이 장착되어 있던 아이템에 합산해서 교환하고 새 아이템을 장착합니다
				bool show = TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_35");
				if( show )
				{
					CSG3_35 uimanager = (CSG3_35)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_35");
					if( uimanager )
					{
						uimanager.RequestEquipItemAlready();
					}
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 전체 취소
			}
		}
	}

	void OnSYS_JEWEL_DECOMPOSITION(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_JEWEL_DECOMPOSITION" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 어시트한 보석 인던몽씬에 들어갈 수 있는 보석이 있는 경우 분해할 것인지 확인 -> 확인
				List<long> list = TSingleton<CSUIManagerUtils>.Instance.GetDecompJewelList();
				// The jewel list gathered for decomposition is sent as a single request.
				TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_DMT_ITEM_BIN_VAR11( list );
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 전체 취소
			}
			// Runs after either button, so the gathered decomposition list is cleared whether the
			// player confirms or cancels.
			TSingleton<CSUIManagerUtils>.Instance.ResetDecompList();
		}
	}

	void OnSYS_POP_FORMATION_CLEAR(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_FORMATION_CLEAR" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// SELECT clears all squads on g3_8 when that screen is active.
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_8") )
				{
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_8");
					if( uimanager != null )
					{
						((CSG3_8)uimanager).CancelAllSquad();
					}
				}
				
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_CHAMP_MOS_CHANGE_RESULT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_MOS_CHANGE_RESULT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				//변경에 성공했습니다. 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_MOS_CCHANGE_NEED_SELECT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_MOS_CCHANGE_NEED_SELECT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 협공 부관을 선택해주세요 확인
			}
		}
	}

	void OnSYS_POP_CMD_MOSTYPE_CHANGE_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_MOSTYPE_CHANGE_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// No active check here: the manager is fetched directly and used only if the
				// lookup yields one.
				CSG3_20 uimanager = (CSG3_20)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_20");
				if( uimanager )
				{
					uimanager.RequestTransform();
				}
			}
		}
	}

	void OnSYS_POP_CMD_MOSTYPE_CHANGE_WARNING(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_MOSTYPE_CHANGE_WARNING" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 변신을 초기화 합니다. 확인
			}
		}
	}

	void OnSYS_POP_CMD_MOSTYPE_CHANGE_USEGOLD(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_MOSTYPE_CHANGE_USEGOLD" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// Same pattern as the g3_20 handler, applied to g3_27.
				CSG3_27 uimanager = (CSG3_27)TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_27");
				if( uimanager )
				{
					uimanager.RequestTransform();
				}
			}
		}
	}

	void OnSYS_POP_CHAMP_SSKILL_CHANGE_RESULT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CMD_SKILL_CHANGE_RESULT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 변경에 성공했습니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_REPRESENT_CHAMP_SELL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_REPRESENT_CHAMP_SELL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 대표 부관은 판매할 수 없습니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_LOCK_CHAMP_SELL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_LOCK_CHAMP_SELL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 잠금 부관은 판매할 수 없습니다 확인
			}
		}
	}

	void OnSYS_POP_CHAMP_SELL_WARN_HIGH(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_SELL_WARN_HIGH" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 해당 부관은 4레벨보다 높은 부관입니다 확인
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 일괄판매(특성일 경우 타입)에서 4레벨 이상 보유자를 보유중일 경우 판매 전환 시 안내
			}
		}
	}

	void OnSYS_POP_CHAMP_SELL_CONFRIM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_CHAMP_SELL_CONFRIM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 해당 부관은 대체불가한 부관입니다 확인
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 일괄판매(특성일 경우 타입)에서 추천 유닛 보유중일 경우 판매전환 시 안내합니다.
			}
		}
	}

	void OnSYS_POP_ITEM_SLOT_EXTEND(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_SLOT_EXTEND" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// Gold must cover DEF_ITEM_SLOT_EXPAND_PRICE; with less, nothing is sent and the
				// popup simply closes.
				long myGold = CSPlayer.Instance.GetMyGold();
                long reqGold = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;

				if( myGold >= reqGold )
				{
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_EXPENDITEMSLOT();
				}
                else
                {
                }
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_SLOT_MAX(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_SLOT_MAX" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 최대 인벤토리 슬롯을 의미 하므로 아무것도 필요 없음 확인
			}
		}
	}

	void OnSYS_POP_ITEM_SLOT_EXTEND_MEAN(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_SLOT_EXTEND_MEAN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// Same gold check and request as SYS_ITEM_SLOT_EXTEND.
				long myGold = CSPlayer.Instance.GetMyGold();
                long reqGold = CSReadOnly.DEF_ITEM_SLOT_EXPAND_PRICE;
	
				if( myGold >= reqGold )
				{
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_EXPENDITEMSLOT();
				}
                else
                {
                }
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_SLOT_MAX_MEAN(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_SLOT_MAX_MEAN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 아시나 인벤토리 이용 안내 팝업의 TEXT 입니다 확인
			}
		}
	}

	void OnSYS_POP_INVEN_NEED_ARSENAL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_INVEN_NEED_ARSENAL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 해당 기능은 아시나 인벤토리에서 이용할 수 있습니다 확인
			}
		}
	}

	void OnSYS_POP_EXPAND_ITEM_SLOT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_EXPAND_ITEM_SLOT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// Each active inventory screen enqueues its own SYS_NOT_YET; with both g3_1 and
				// g4_1 active, two notices queue up.
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g3_1") )
				{
					// 부관 인벤토리 확장
					Instance.OnMessage("SYS_NOT_YET", 0, 0, null, null, null );

				}
				
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1") )
				{
					// 장비 인벤토리 확장
					Instance.OnMessage("SYS_NOT_YET", 0, 0, null, null, null );

				}
				
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_NEED_SELECT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_NEED_SELECT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 소재 아이템을 선택해주세요 확인
			}
		}
	}

	void OnSYS_POP_ITEM_SELL_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_SELL_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 대체불가한 아이템
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 대체품이 있다.
			}
		}
	}

	void OnSYS_POP_ITEM_SELL_WARN(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_SELL_WARN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 대체불가한 아이템
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 대체품이 있다.
			}
		}
	}

	// 4
	void OnSYS_POP_ITEM_GROUP_SELL_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_WARN_ITEM_SELL_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g4_5") )
				{
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_GROUP_SELL_WARN(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_GROUP_SELL_WARN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 대짐 아량 안됨
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_DISMANTLE_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_DISMANTLE_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 대체 불가. 해체 버튼
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 대체품이 있다.
			}
		}
	}

	void OnSYS_POP_ITEM_DISMANTLE_WARN(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_DISMANTLE_WARN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 퓨전 또는 키메라 아이템인 경우 해체 시 사라진다. 해체버튼
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_GROUP_DISMANTLE_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_DISMANTLE_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 해체 아이템에 소케트 장비 아이템 존재 시 해체한다. 해체버튼
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_GROUP_DISMANTLE_WARN(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_GROUP_DISMANTLE_WARN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 퓨전 또는 키메라 아이템인 경우 해체 시 사라진다. 해체버튼
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_IMPROVE_LACK_RESOURCE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_IMPROVE_LACK_RESOURCE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 제련에 필요한 재화가 부족합니다 확인
			}
		}
	}

	void OnSYS_POP_ITEM_ENHANCE_LACK_RESOURCE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_ENHANCE_LACK_RESOURCE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 강화에 필요한 재화가 부족합니다 확인
			}
		}
	}

	void OnSYS_POP_ITEM_ENHANCE_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_ENHANCE_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 강화하기 버튼
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 강화하지 않기 버튼 취소
			}
		}
	}

	void OnSYS_POP_ITEM_REMODEL_LACK_RESOURCE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_REMODEL_LACK_RESOURCE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 재조합에 필요한 재화가 부족합니다. 확인
			}
		}
	}

	void OnSYS_POP_ITEM_REMODEL_CONFIRM_2(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_REMODEL_CONFIRM_2" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 재조합하기
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_REMODEL_CANT_SELECT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL_FIXED" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 해당 아이템은 재조합 불가능한 아이템 확인
			}
		}
	}

	void OnSYS_POP_ITEM_REMODEL_NEED_SELECT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL_NEED_SELECT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 재조합할 고정 보너스를 선택해주세요 확인
			}
		}
	}

	void OnSYS_POP_ITEM_MNF_CONFIRM (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_MNF_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 키메라 합성하기 확인
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 키메라 합성하지 않기 취소
			}
		}
	}

	void OnSYS_POP_ITEM_MNF_NEED_MAIN_ITEM (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_MNF_NEED_MAIN_ITEM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 주재료를 선택해주세요 확인
			}
		}
	}

	void OnSYS_POP_ITEM_IMPROVE_COMPLETE (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_IMPROVE_COMPLETE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 제련 완료. 동일 메시지 X
			}
		}
	}

	void OnSYS_POP_ITEM_ENHANCE_COMPLETE (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_ENHANCE_COMPLETE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 강화 완료. 동일 메시지 X
			}
		}
	}

	void OnSYS_POP_ITEM_REMODEL_OPTION_CHANGE (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL_RESULT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 재조합 성향 변환 완료
			}
		}
	}

	void OnSYS_POP_ITEM_MNF_ITEM_OBTAIN (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_ITEM_MNF_ITEM_OBTAIN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 획득하는 아이템에 따라 16장 textbox됨. MSGS - 4 올 수 있음
			}
		}
	}

	void OnSYS_POP_ITEM_IMPROVE_MAX (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_IMPROVE_MAX" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 제련하기의 최고 단계 도달 메시지. 변환하기.
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// 취소
			}
		}
	}

	void OnSYS_POP_ITEM_MAX_GROWTH (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_GROWTH_MAX" )
		{
			// Confirm closes the reinforcement tab if present, then refreshes the blacksmith grid
			// and sends an update for its left panel.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// 최대 강화치 도달하여 강화 불가 팝업 확인
				if( TSingleton<UIPrefabManager>.Instance.IsUIManger("8062_blacksmith_tab_reinforcement") )
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("8062_blacksmith_tab_reinforcement");	
				}
				
				// 강화탭 그리드 업데이트 됨.
				TSingleton<UIPrefabManager>.Instance.UpdateGrid( "8061_blacksmith", "8061_3_1_1_1_Grid", 0 );
				TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "8061_blacksmith", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "8061_2_LeftUI" );
			}
		}
	}

	void OnSYS_POP_PDUN_AVAILABLE_NOTICE (string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_PDUN_AVAILABLE_NOTICE" )
		{
			// SELECT starts battle from g22_1 whenever its manager is found, with no active check.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 확인 버튼을 누르면 해당 퀘스트로 이동
				UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_1");
				if( uimanager != null )
				{
					((CSG22_1)uimanager).BattleStart();
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	void OnSYS_POP_DUNGEON_EXIT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "GSYS_DUNGEON_EXIT" )
		{
			// SELECT asks the dungeon manager to exit the dungeon.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 기여도 등급 보상이 정상 지급되며 잔여 횟수는 사라집니다.
				LanvoTra.PlayerData.DungeonManager.Instance.RequestExitDungeon();
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	void SYS_PDUNGEON_COUNT_OVER(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_PDUNGEON_COUNT_OVER" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				break;

			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}

	void OnSYS_POP_DUNGEON_NOT_TODAY(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_DUNGEON_NOT_TODAY" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// The cast expects g27_1's manager to be a CSG27_1; a null lookup skips
				// EnterBattle.
				CSG27_1 uimanager = (CSG27_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g27_1");
				if( uimanager != null )
				{
					uimanager.EnterBattle();
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	void OnSYS_POP_DUNGEON_COUNT_OVER(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_DUNGEON_COUNT_OVER" )
		{
			// g27_1 and g22_1 are checked independently, and each one that is active enters
			// battle.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g27_1") )
				{
					CSG27_1 uimanager = (CSG27_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g27_1");
					if( uimanager != null )
					{
						uimanager.EnterBattle();
					}
				}

				if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g22_1") )
				{
					CSG22_1 uimanager2 = (CSG22_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g22_1");
					if( uimanager2 != null )
					{
						uimanager2.EnterBattle();
					}
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	void OnSYS_POP_BATTLE_CONTINUE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_BATTLE_CONTINUE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// SELECT continues with the current nation and troop IDs, passing 1 as the last
				// argument.
				long nationID = CSBattleObjectMgr.Instance.NationTID;
				long curTroop = CSBattleObjectMgr.Instance.TroopsTID;

				long cost = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition", "TPOS_REVIVAL_PRICE", curTroop );

				CSBattleObjectMgr.Instance.RequestNextBattleContinue(nationID, curTroop, 1);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				// CANCEL starts the battle-end effect with argument 2.
				CSBattleObjectMgr.Instance.OnStartBattleEndEffect(2);

			}
		}
	}

	void OnSYS_POP_STAR_EFFECT_OPEN(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "POP_STAR_EFFECT_OPEN" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}
	
	//=========================================================================
	// GLD 
	
	// POP_GLD_JOIN_3
	void OnSYS_POP_GLD_JOIN_3(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "GSYS_APPLICANT" )
		{
			// SELECT closes g1_29 and g1_23 when present, then applies to the guild given by
			// keyValue.
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_29") == true) {TSingleton<UIPrefabManager>.Instance.UIDelete("g1_29");}
				if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_23") == true) {TSingleton<UIPrefabManager>.Instance.UIDelete("g1_23");}
				LanvoTra.PlayerData.GuildManager.Instance.Reqeust_Guild_Apply(keyValue);
				break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	// POP_GLD_WITHDRAW
	void OnSYS_POP_GLD_WITHDRAW(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "GSYS_WITHDRAW" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				// SELECT sends the withdrawal request, which takes no key.
				LanvoTra.PlayerData.GuildManager.Instance.Reqeust_Guild_WithDraw();
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	// POP_GLD_BREAK_3
	void OnSYS_POP_GLD_BREAK_3(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "GSYS_BREAK_CONFIRM" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				// SELECT sends the disband request with keyValue.
				LanvoTra.PlayerData.GuildManager.Instance.Reqeust_Guild_Disband(keyValue);
				break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	// POP_GLD_BANISH
	void OnSYS_POP_GLD_BANISH(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "GSYS_BANISH" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				// SELECT sends the ban request with keyValue.
				LanvoTra.PlayerData.GuildManager.Instance.Request_Guild_Banned(keyValue);
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	// POP_GLD_DELEGATE
	void OnSYS_POP_GLD_DELEGATE(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "GSYS_DELEGATE" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				// SELECT sends the master-delegation request with keyValue.
				LanvoTra.PlayerData.GuildManager.Instance.Request_Guild_Delegate_GuildMaster(keyValue);
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	// POP_GLD_RANK_CHANGE_2
	void OnSYS_POP_GLD_RANK_CHANGE_2(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "GSYS_POSITION_CHANGE" )
		{
			// SELECT passes both stored keys to Request_Guild_MemDuty, keyName first.
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				// makedata(keyname all, keyvalue value)
				LanvoTra.PlayerData.GuildManager.Instance.Request_Guild_MemDuty(keyName , keyValue);
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	// POP_GLD_STATE_CHANGE_1
	void OnSYS_POP_GLD_STATE_CHANGE_1(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "GSYS_WATING_ACCEPT" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			// SELECT passes keyName and keyValue to Request_Guild_JoinState.
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				// makedata(keyname all, 공백)
				LanvoTra.PlayerData.GuildManager.Instance.Request_Guild_JoinState(keyName , keyValue );
				break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	// POP_GLD_STATE_CHANGE_2
	void OnSYS_POP_GLD_STATE_CHANGE_2(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "GSYS_CAPACITY_LACK" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	//3
	void OnSYS_POP_TROOP_CLOSE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_TROOP_CLOSE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				
			}
		}
	}

	void OnTRDSYS_SLOTADD_TRADE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		// Requests an extra trade slot on SELECT, only when the g17_1 manager exists.
		if( MSGS_ID == "TRDSYS_SLOTADD_TRADE" && btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
		{
			if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g17_1") == true )
			{
				LanvoTra.PlayerData.TradeManager.Instance.RequestTraadeAddSlot();
			}
		}
	}

	//=========================================================================
	// USE
	void OnSYS_POP_USE_FAIL_1(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_USE_FAIL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
			}
		}
	}
	
	//=========================================================================
	// CMD
	void OnSYS_POP_CMD_ALERT_HIGHGRADE(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "POP_CMD_ALERT_HIGHGRADE" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void OnSYS_POP_CMD_ALERT_POWERUPCMD(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "POP_CMD_ALERT_POWERUPCMD" )
		{
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}

	void SYS_AWAKENING_EXCESS(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_AWAKENING_EXCESS" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					break;

				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					// SELECT sends g3_24's excess confirmation when its manager is found.
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_24");
					if( uimanager != null )
					{
						((CSG3_24)uimanager).OnSendPacketConfirmExcess();
					}

					break;

				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL:
					break;
			}
		}
	}

	void SYS_ITEM_NO_IMPROVE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_NO_IMPROVE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{

			}
		}
	}

	void SYS_ITEM_NO_UPGRADE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_NO_UPGRADE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{

			}
		}
	}

	void SYS_ITEM_NO_UPGRADE_MYTHIC(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_NO_UPGRADE_MYTHIC" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{

			}
		}
	}

	void SYS_ITEM_NO_REMODEL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_NO_REMODEL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{

			}
		}
	}

	void SYS_ITEM_NO_MORE_UPGRADE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_NO_MORE_UPGRADE" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{

			}
		}
	}

	void SYS_ITEM_REMODEL_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{ 
				// SELECT calls g4_5's OnUpdateConfirm when its manager is found; the remodel
				// handlers below share this action.
				UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
				if( uimanager != null )
				{
					((CSG4_5)uimanager).OnUpdateConfirm();
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{

			}
		}
	}

	void SYS_ITEM_REMODEL_CONFIRM2(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL_CONFIRM2" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{ 
				UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
				if( uimanager != null )
				{
					((CSG4_5)uimanager).OnUpdateConfirm();
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{

			}
		}
	}

	void SYS_ITEM_REMODEL_NEED_SELECT(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL_NEED_SELECT" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{

			}
		}
	}

	void SYS_ITEM_NO_SMT_MAX(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_ITEM_NO_SMT_MAX" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{

			}
		}
	}

	void SYS_REMODEL_ITEM_GOLD(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_REMODEL_ITEM_GOLD" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					UIManager2 uimanager;
                    uimanager = uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
					if( uimanager != null )
					{
						((CSG4_5)uimanager).OnUpdateConfirm();
					}
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: 
					break;
			}
		}
	}

	void SYS_REMODEL_ITEM_GOLD_SPECIAL(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_REMODEL_ITEM_GOLD_SPECIAL" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					UIManager2 uimanager;
                    uimanager = uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
					if( uimanager != null )
					{
						((CSG4_5)uimanager).OnUpdateConfirm();
					}
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: 
					break;
			}
		}
	}

	void SYS_ITEM_REMODEL_VALUEONLY(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL_VALUEONLY" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					UIManager2 uimanager;
                    uimanager = uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
					if( uimanager != null )
					{
						((CSG4_5)uimanager).OnUpdateConfirm();
					}
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: 
					break;
			}
		}
	}

	void SYS_ITEM_REMODEL(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_ITEM_REMODEL" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					UIManager2 uimanager;
                    uimanager = uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_5");
					if( uimanager != null )
					{
						((CSG4_5)uimanager).OnUpdateConfirm();
					}
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: 
					break;
			}
		}
	}

	void SYS_CMD_SLOT_EXTEND(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CMD_SLOT_EXTEND" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					// Same gold check as OnSYS_POP_EXPAND_CHAMP_SLOT, without the g3_1 screen
					// requirement.
					long myGold = CSPlayer.Instance.GetMyGold();
                    long reqGold = CSReadOnly.DEF_CMD_SLOT_EXPAND_PRICE;
	
					if( myGold >= reqGold )
					{
						TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_REQ_ADD_CMDSLOT();
					}
					else 
					{
						Instance.OnMessage("SYS_LACK_GOLDMIX", 0, 0, null, null, null );
					}

					// This refresh runs after either branch, including when only the lack-of-gold
					// message was queued.
					UIManager2 uimanager;
                    uimanager = uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g19_1");
					if( uimanager != null )
					{
						((CSG19_1)uimanager).OnUpdateUI();
					}
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: 
					break;
			}
		}
	}
	
	void SYS_CMD_ENGAGE_RESULT(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CMD_ENGAGE_RESULT" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: 
					// Confirm refreshes g12_1's children and grid when that manager exists.
					if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g12_1") )
					{
						TSingleton<UIPrefabManager>.Instance.SendMsg( "uimainroot", "g12_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g12_1" );
						TSingleton<UIPrefabManager>.Instance.UpdateGrid( "g12_1", "g12_1_2_1_1_Grid", 0 );
					}
					break;
			}
		}
	}
	
	void SYS_RESOURCE_BUY_ORDER(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_RESOURCE_BUY_ORDER" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					// SELECT sends the order-purchase request.
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_BUY_COMPETE_ORDER_BIN_VAR0();
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_MTM_BUY_ORDER(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_MTM_BUY_ORDER" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					TSingleton<CSGamePacket>.Instance.OnReq_PCCOMMAND_CG_BUY_MANTOMAN_ORDER_BIN_VAR0();
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_LOGIN_FAIL_DISCORD(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_LOGIN_FAIL_DISCORD" && btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
		{
		}
	}
	
	void OnPOP_ERROR_DOUBLELOGIN_CONNECT(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		// SELECT triggers CSPlayer's force-disconnect action before disconnecting; CANCEL only
		// disconnects.
		if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
		{
			CSPlayer.Instance.ForceDisconnectButton_Clicked();
			CSLoginConnector.Instance.Disconnect();
		}
		else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
		{
			CSLoginConnector.Instance.Disconnect();
		}
	}

	void OnPOP_ERROR_DOUBLELOGIN_DISCONNECT(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		// Confirm quits.
		if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
		{
			Application.Quit();
		}
	}
	
	void SYS_LOGOUT_NETWORK_ERROR(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_LOGOUT_NETWORK_ERROR" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// Confirm re-runs the login connector's connection update.
				CSLoginConnector.Instance.OnUpdateConnection();
			}
		}
	}
	
	void OnSYS_ERROR_DISCONNECT_GAMESERVER(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_ERROR_DISCONNECT_GAMESERVER" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				// Stores the current game server ID, cast to int, as QuickLoginServerID before the
				// connection update runs.
				GlobalConfig.Instance.QuickLoginServerID = (int)GlobalConfig.Instance.CurGameServerID;
				CSLoginConnector.Instance.OnUpdateConnection();
			}
		}
	}
	
	void OnSYS_ERROR_DISCONNECT_SLEEPOVER(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_ERROR_DISCONNECT_SLEEPOVER" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM )
			{
				GlobalConfig.Instance.QuickLoginServerID = (int)GlobalConfig.Instance.CurGameServerID;
				CSLoginConnector.Instance.OnUpdateConnection();
			}
		}
	}

	void OnSYS_LOGOUT_NOTICE(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_LOGOUT_NOTICE" )
		{
			// SELECT clears the quick-login target, logs out, resets recent user info,
			// reinitializes the app and its URLs, then loads the login scene.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 타이틀 화면 또는 게스트 정보 정보 타이틀 화면
				GlobalConfig.Instance.QuickLoginServerID = 0;
				CSLoginConnector.Instance.ProcessLogout();

				CSLoginConnector.Instance.ResetRecentUserInfo();
				TSingleton<CSConfigManager>.Instance.InitApplication();
				TSingleton<CSConfigManager>.Instance.SettingStrURL();
				TSingleton<CSSceneManager>.Instance.ChangeScene( eGameScene.LOGIN );
			}
		}
	}

	void OnSYS_LOGOUT_NOTICE_2(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_LOGOUT_NOTICE_2" )
		{
			// Same sequence as SYS_LOGOUT_NOTICE, with guest user info also reset before the
			// recent-user reset.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 타이틀 화면 또는 게스트 정보 정보 타이틀 화면
				GlobalConfig.Instance.QuickLoginServerID = 0;
				CSLoginConnector.Instance.ProcessLogout();

				CSLoginConnector.Instance.ResetGuestUserInfo();
				CSLoginConnector.Instance.ResetRecentUserInfo();
				TSingleton<CSConfigManager>.Instance.InitApplication();
				TSingleton<CSConfigManager>.Instance.SettingStrURL();
				TSingleton<CSSceneManager>.Instance.ChangeScene( eGameScene.LOGIN );
			}
		}
	}

	void OnSYS_CHANGE_NOTICE (string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CHANGE_NOTICE" )
		{
			// SELECT logs out to the login scene without resetting stored user info; CANCEL closes
			// g11_6 and clears IsAccountLinking.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 타이틀 화면
				GlobalConfig.Instance.QuickLoginServerID = 0;
				CSLoginConnector.Instance.ProcessLogout();
				TSingleton<CSConfigManager>.Instance.InitApplication();
				TSingleton<CSConfigManager>.Instance.SettingStrURL();
				TSingleton<CSSceneManager>.Instance.ChangeScene( eGameScene.LOGIN );
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				TSingleton<UIPrefabManager>.Instance.UIDelete("g11_6");
				GlobalConfig.Instance.IsAccountLinking = false;
			}
		}
	}
	
	void SYS_CONSUM_CASHPOINT(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CONSUM_CASHPOINT" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					// SELECT confirms g40_2 only while that screen is active.
					if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g40_2") )
					{
						UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g40_2");
						if( uimanager != null )
						{
							((CSG40_2)uimanager).OnUpdateConfirm();
						}
					}

					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_CONSUM_SILVER(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CONSUM_SILVER" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					// g28_1 takes priority: if its manager exists only it confirms. Otherwise
					// every listed screen whose manager exists confirms, so one press can confirm
					// several screens.
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g28_1");
					if( uimanager != null )
					{
						((CSG28_1)uimanager).OnUpdateConfirm();
					}
					else
					{
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g9_1");
						if( uimanager != null )
						{
							((CSG9_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1");
						if( uimanager != null )
						{
							((CSG12_1)uimanager).OnUpdateConfirm();
						}

						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_2");
						if( uimanager != null )
						{
							((CSG12_2)uimanager).OnUpdateConfirm();
						}
					}

					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_CONSUM_GOLD(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CONSUM_GOLD" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g28_1");
					if( uimanager != null )
					{
						((CSG28_1)uimanager).OnUpdateConfirm();
					}
					else
					{
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g9_1");
						if( uimanager != null )
						{
							((CSG9_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1");
						if( uimanager != null )
						{
							((CSG12_1)uimanager).OnUpdateConfirm();
						}

						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_2");
						if( uimanager != null )
						{
							((CSG12_2)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g15_1");
						if( uimanager != null )
						{
							// The g15_1 notice flag is cleared before that screen's confirm runs.
							CSPlayer.Instance._IsNoticeState_g15_1 = false;
							((CSG15_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");
						if( uimanager != null )
						{
							((CSG16_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g34_1");
						if( uimanager != null )
						{
							((CSG34_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("AmountUI");
						if( uimanager != null )
						{
							((CSAmountUI)uimanager).OnUpdateConfirm();
						}
					}

					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_CONSUM_GOLDMIX(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CONSUM_GOLDMIX" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					// Same dispatch as SYS_CONSUM_GOLD: g28_1 alone if present, else every listed
					// manager found.
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g28_1");
					if( uimanager != null )
					{
						((CSG28_1)uimanager).OnUpdateConfirm();
					}
					else
					{
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g9_1");
						if( uimanager != null )
						{
							((CSG9_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1");
						if( uimanager != null )
						{
							((CSG12_1)uimanager).OnUpdateConfirm();
						}

						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_2");
						if( uimanager != null )
						{
							((CSG12_2)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g15_1");
						if( uimanager != null )
						{
							CSPlayer.Instance._IsNoticeState_g15_1 = false;
							((CSG15_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");
						if( uimanager != null )
						{
							((CSG16_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g34_1");
						if( uimanager != null )
						{
							((CSG34_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("AmountUI");
						if( uimanager != null )
						{
							((CSAmountUI)uimanager).OnUpdateConfirm();
						}
					}

					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_CONSUM_SILVERCHECK(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CONSUM_SILVERCHECK" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					// Same dispatch as SYS_CONSUM_GOLD.
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g28_1");
					if( uimanager != null )
					{
						((CSG28_1)uimanager).OnUpdateConfirm();
					}
					else
					{
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g9_1");
						if( uimanager != null )
						{
							((CSG9_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1");
						if( uimanager != null )
						{
							((CSG12_1)uimanager).OnUpdateConfirm();
						}

						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_2");
						if( uimanager != null )
						{
							((CSG12_2)uimanager).OnUpdateConfirm();
						}

						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g15_1");
						if( uimanager != null )
						{
							CSPlayer.Instance._IsNoticeState_g15_1 = false;
							((CSG15_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g16_1");
						if( uimanager != null )
						{
							((CSG16_1)uimanager).OnUpdateConfirm();
						}

						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g34_1");
						if( uimanager != null )
						{
							((CSG34_1)uimanager).OnUpdateConfirm();
						}
						
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("AmountUI");
						if( uimanager != null )
						{
							((CSAmountUI)uimanager).OnUpdateConfirm();
						}
					}

					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_CONSUM_ITEM(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_CONSUM_ITEM" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					// Strict priority chain: AmountUI, else g28_1, else g12_1; only the first
					// manager found confirms.
					UIManager2 uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("AmountUI");
					if( uimanager != null )
					{
						((CSAmountUI)uimanager).OnUpdateConfirm();
					}
					else
					{
						uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g28_1");
						if( uimanager != null )
						{
							((CSG28_1)uimanager).OnUpdateConfirm();
						}
						else
						{
							uimanager = TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1");
							if( uimanager != null )
							{
								((CSG12_1)uimanager).OnUpdateConfirm();
							}
						}
					}

					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_SWEEP_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_SWEEP_CONFIRM" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					
					// SELECT sweeps with keyValue on g10_5 when that screen is active.
					if( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_5") )
					{
						CSG10_5 uimanager = (CSG10_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_5");
						uimanager.OnSweepConfirm(keyValue);
					}
					
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_FORMATION_WARN_LACK_CMD(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_FORMATION_WARN_LACK_CMD" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					// SELECT confirms the squad formation state.
					TSingleton<CSUIManagerUtils>.Instance.OnCheckSquadFormationStateConfirm();
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_BATTLE_EXIT_WARNING(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_BATTLE_EXIT_WARNING" )
		{
			switch ( btnType )
			{
				// SELECT resumes outside PVP, cancels quest dialogs, marks give-up, sends
				// BATTLE_CG_CLOSE with no payload and deletes the UI named after this object.
				// CANCEL only resumes outside PVP.
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: 
					if( !CSBattleObjectMgr.Instance.IsPVP() )
					{
						TSingleton<CSUtilManager>.Instance.OnGameResume();
					}
					
					TSingleton<QuestDialogManager>.Instance.CancelAllDialog();
					
					// IsGiveup is set before the close packet is sent.
					CSBattleObjectMgr.Instance.IsGiveup = true;
					
					CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.BATTLE_CG_CLOSE, 0, null);
					
					// 배틀 종료시 > 종료되는 창으로
					TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
					break;
					
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: 
					if( !CSBattleObjectMgr.Instance.IsPVP() )
					{
						TSingleton<CSUtilManager>.Instance.OnGameResume();
					}
					break;
			}
		}
	}

	void SYS_MAIL_WARN_RECEIVE_USER(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_MAIL_WARN_RECEIVE_USER" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
			}
		}
	}

	void SYS_MAIL_WARN_NO_SELFMAIL(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if( MSGS_ID == "SYS_MAIL_WARN_NO_SELFMAIL" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
			}
		}
	}

	void SYS_DUNGEON_NOSUPPRESS(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_DUNGEON_NOSUPPRESS" )
		{
			// SELECT opens the GOLD store.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 스토어으로 이동
				TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, ShopListType.DEFAULT);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	void SYS_DUNGEON_EXIT_BUTTON(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_DUNGEON_EXIT_BUTTON" )
		{
			// SELECT sends the jewel-dungeon leave request with argument 1.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 로컬에서 물어보고 한번 더 확인하고 보내기
				TSingleton<CSGamePacket>.Instance.RequestLeaveJewelDungeon( 1 );
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	void SYS_DUNGEON_LACK_FORCE(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_DUNGEON_LACK_FORCE" )
		{
			// SELECT opens g46_6.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// 조각상 갈 수 있는 걸로 변경해둠
				TSingleton<UIPrefabManager>.Instance.UIOpen("g46_6",true,false);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	//================================================================================
	// GWAR

	void OnGWARSYS_REENTRY_WARNING(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "GWARSYS_REENTRY_WARNING" )
		{
			// SELECT and CANCEL both answer the reconnect, with 1 and 0 respectively, so either
			// button sends a request.
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				TSingleton<CSGamePacket>.Instance.RequestGWarReconnect( 1 );
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
				TSingleton<CSGamePacket>.Instance.RequestGWarReconnect( 0 );
			}
		}
	}

	//================================================================================
	void OnSYS_MILEAGE_FULL(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_MILEAGE_FULL" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// SELECT passes keyValue to g12_1's summon request when its manager is found.
				CSG12_1 uimanager = (CSG12_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g12_1");
				if( uimanager != null )
				{
					uimanager.ProcessSummonRequest(keyValue);
				}
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}
	// POPUP CM_KEYWORD type 5
	void OnSYS_SPIRIT_CONFIRM(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_SPIRIT_CONFIRM" )
		{
			if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT )
			{
				// SELECT sends the spirit-use request with keyValue.
				TSingleton<CSGamePacket>.Instance.OnReq_SpiritUse(keyValue);
			}
			else if( btnType == MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL )
			{
			}
		}
	}

	//================================================================================
	void SYS_LOGOUT_BANISHMENT (string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if(MSGS_ID == "SYS_LOGOUT_BANISHMENT") {
			// CONFIRM and SELECT both quit; CANCEL only closes the popup.
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
				Application.Quit();
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				Application.Quit();
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void SYS_CONNECTFAIL_BLOCK_ACCOUNT (string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if(MSGS_ID == "SYS_CONNECTFAIL_BLOCK_ACCOUNT") {
			// CONFIRM and SELECT both quit; CANCEL only closes the popup.
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
				Application.Quit();
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				Application.Quit();
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}

	void SYS_CONNECTFAIL_SERVER_NORESPOND(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if(MSGS_ID == "SYS_CONNECTFAIL_SERVER_NORESPOND") {
			switch( btnType )
			{
			// Confirm disconnects through the login connector.
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
				CSLoginConnector.Instance.Disconnect();
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT: break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}

	void SYS_CASTLEWAR_EXIT (string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if(MSGS_ID == "SYS_CASTLEWAR_EXIT") {
			switch( btnType )
			{
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
				// Builds a payload of one varint64 value, 3, in a PACKETSIZE_64 buffer and sends
				// only the written length.
				int offset = 0;
				byte[] outbuffer = new byte[VarParser.PACKETSIZE_64];
				COutputBuffer stream = new COutputBuffer( outbuffer );
				stream.WriteVariant64( 3 );
				CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.STATE_CG_CHARACTER_INVALIDATION, stream.Length(), outbuffer);
				break;
			case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	//================================================================================
	
	void OnSYS_POP_CLOSED_SHARESERVER(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_CLOSED_SHARESERVER" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					
					// Confirm asks CSPlayer to switch game servers.
					CSPlayer.Instance.ReqChangeGameServer();
					
					break;
					
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void OnSYS_POP_LIMIT_LEVEL_SHARESERVER(string MSGS_ID, MSG_BUTTON_TYPE btnType,  long keyName, long keyValue )
	{
		if( MSGS_ID == "SYS_LIMIT_LEVEL_SHARESERVER" )
		{
			switch ( btnType )
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
			}
		}
	}
	
	void On_CHANCE_MSG_ASSIGNMENT_EXPAND_BTN(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if (MSGS_ID == "CHANCE_MSG_ASSIGNMENT_EXPAND_BTN")
		{
			switch (btnType)
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					// SELECT requests a slot extension.
					TSingleton<CSGamePacket>.Instance.RequestExtendSlot();
					break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void On_CHANCE_MSG_REGISTER_CANCEL_BTN(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if (MSGS_ID == "CHANCE_MSG_REGISTER_CANCEL_BTN")
		{
			switch (btnType)
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					// With g43_3 active, sends the accept-chance request for keyValue with 2, then
					// closes g43_3.
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_3"))
					{
						TSingleton<CSGamePacket>.Instance.RequestAcceptChance(keyValue, 2);
						CSG43_3 uimanager = (CSG43_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g43_3");
						TSingleton<UIPrefabManager>.Instance.UIDelete("g43_3");
					}
					
					
					break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void On_CHANCE_MSG_RENEW_BTN(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if (MSGS_ID == "CHANCE_MSG_RENEW_BTN")
		{
			switch (btnType)
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					// SELECT requests a refresh with argument 1.
					TSingleton<CSGamePacket>.Instance.RequestRefreshChance(1);
					break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void On_CHANCE_MSG_RENEW_DEFICIENT(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if (MSGS_ID == "CHANCE_MSG_RENEW_DEFICIENT")
		{
			switch (btnType)
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					// SELECT opens the GOLD store.
					TSingleton<CSUIManagerUtils>.Instance.OpenStore(BillingShopType.GOLD, ShopListType.DEFAULT);    
					break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void On_SYS_CHANCE_FORCEGAIN(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if (MSGS_ID == "SYS_CHANCE_FORCEGAIN")
		{
			switch (btnType)
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM:
					break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g43_3"))
					{
						// Uses keyName, not keyValue, with argument 3, then closes g43_3.
						TSingleton<CSGamePacket>.Instance.RequestAcceptChance(keyName, 3);
						CSG43_3 uimanager = (CSG43_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g43_3");
						TSingleton<UIPrefabManager>.Instance.UIDelete("g43_3");
					}
					
					break;
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
	
	void On_SYS_City_BUY_COUNT(string MSGS_ID, MSG_BUTTON_TYPE btnType, long keyName, long keyValue)
	{
		if (MSGS_ID == "SYS_City_BUY_COUNT")
		{
			switch (btnType)
			{
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CONFIRM: break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_SELECT:
					// SELECT forwards keyValue with 1 to Request_AttackChaos.
					long Val = keyValue;
					LanvoTra.PlayerData.GuildManager.Instance.Request_AttackChaos(Val, 1);
					break;
				
				case MSG_BUTTON_TYPE.MSG_BUTTON_TYPE_CANCEL: break;
			}
		}
	}
}
