/*
 * Routes each packet the server sends to this player object by its command ID and acts on it. Most
 * cases read a fixed list of fields from DataBuf, starting at offset 0, through a new
 * CInputBuffer, in the order the packet lays them out. The values then go to shared singletons:
 * the login connector, MsgSystem2, CSGamePacket, GuildManager, the UI prefab manager, the battle
 * managers and the analytics managers. Other cases hand the raw buffer and dataLength on unparsed,
 * or only refresh UI windows that are open. Some work is queued with LeanTween.delayedCall, and
 * two of those calls end in the small helpers after the switch.
 */
using System;
using System.Collections.Generic;
using DralaTec;
using UnityEngine ;
using LanvoTra;
using LanvoTra.PlayerData;

public partial class CSPlayer
{
	// 서버로부터 수신한 데이터를 패킺의 종류에 따라 분류하는 함수.

	public void ProcessSerializedPacket( int a_PacketCommanderID, int dataLength, params byte[] DataBuf )
	{
		// The int ID is cast to PacketCommandID with no range check. A value that matches no case
		// falls to the default branch, which reads nothing and does nothing. Only the
		// server-action case changes dataLength while parsing; the other cases pass it on or
		// ignore it.
		switch((LanvoTra.PacketCommandID)a_PacketCommanderID)
        {
            // LOGIN
            case PacketCommandID.PCOMMAND_LC_NETWORK_TESTPACKET:
                // A test packet on the login channel ends the session. The network-error logout
                // message is raised first, then the login connection is closed.
                MsgSystem2.Instance.OnMessage("SYS_LOGOUT_NETWORK_ERROR", 0L, 0L);
				CSLoginConnector.Instance.Disconnect();
                break;

            case PacketCommandID.PCOMMAND_LC_SENDMESSAGE:
                {
                    // Every reader in this switch starts at offset 0, because each packet's fields
                    // begin at the front of DataBuf.
                    int offset = 0;
                    CInputBuffer buf = new CInputBuffer(DataBuf, offset);
                    
                    // Both fields come from the 32-bit varint reader but are widened to long. The
                    // message ID comes first and its parameter second, so swapping these reads
                    // would swap their meanings.
                    long nMsgID = buf.ReadVarint32();
                    long nMsgParam = buf.ReadVarint32();

                    // The ID and the parameter go into the list in that order, so the message
                    // window gets both values whichever key is chosen below.
                    List<long> lParamList = new List<long>();
                    lParamList.Add(nMsgID);
                    lParamList.Add(nMsgParam);

                    // ID 204 picks the maintenance key, and every other ID picks the generic
                    // system-error key. For example, ID 204 with parameter 5 shows the maintenance
                    // message with the list [204, 5], while ID 7 shows the system error with [7,
                    // param].
                    if (nMsgID == 204)
                    {
                        MsgSystem2.Instance.OnMessage("SYS_SERVER_MATINTENANCE", 0L, 0L, null, lParamList);
                    }
                    else
                    {
                        MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SYSTEM_ERROR", 0L, 0L, null, lParamList);
                    }

                    // Both branches end with ProcessLogout instead of the plain Disconnect that
                    // most other login cases call.
                    CSLoginConnector.Instance.ProcessLogout();
                }
                break;

            case PacketCommandID.PCOMMAND_LC_BLOCKING_LOGIN:
                {
                    if (CSUtils.IsDebug())
                    {
                        // The debug line prints the command's numeric value, which comes from the
                        // enum cast shown in the same line.
                        Debug.Log(" PCOMMANDID_LC_BLOCKING_LOGIN " + ((int)PacketCommandID.PCOMMAND_LC_BLOCKING_LOGIN).ToString());
                    }
                    
                    // On a blocked account the connection is closed first, then the block message
                    // is raised with zero parameters.
                    CSLoginConnector.Instance.Disconnect();
                
                    MsgSystem2.Instance.OnMessage( "SYS_CONNECTFAIL_BLOCK_ACCOUNT" , 0 , 0 ) ; 
                }
                break;
            case PacketCommandID.PCOMMAND_LC_DOUBLECONNECT_WARNING:
                // The double-connect warning only raises a message and leaves the connection open.
                MsgSystem2.Instance.OnMessage("SYS_LOGIN_DOUBLECONNET_IN", 0L, 0L);
                break;

            case PacketCommandID.PACKETID_GL_ACK_FACTOR:
                {
                    int nOffset = 0;
                    CInputBuffer Buf = new CInputBuffer(DataBuf, nOffset);
                    // The packet holds a single 64-bit value. It is read and put into a local list
                    // before the login connection is closed.
                    long lServerVersion = Buf.ReadVarint64();

                    List<long> lParamList = new List<long>();
                    lParamList.Add(lServerVersion);

                    // The connection is closed whatever version was received, and no message is
                    // raised on this path.
                    CSLoginConnector.Instance.Disconnect();
                }
                break;
            case PacketCommandID.PCOMMAND_LC_REQUEST_LOGIN_DENY:
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.LogError("Login Failed : PCOMMANDID_LC_REQUEST_LOGIN_DENY");
                    }

                    // A denied login ends the loading view, raises the login-fail message, then
                    // runs ProcessLogout, in that order.
                    TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
                    MsgSystem2.Instance.OnMessage("SYS_LOGIN_FAIL_DISCORD", 0L, 0L);
                    CSLoginConnector.Instance.ProcessLogout();
                }
                break;

            // This case and the two after it take no payload. Each raises one message key and then
            // closes the login connection.
            case PacketCommandID.PCOMMAND_LC_MAINTENACE_MODE_WARNING:
                MsgSystem2.Instance.OnMessage("SYS_SERVER_MATINTENANCE", 0L, 0L);
                CSLoginConnector.Instance.Disconnect();
                break;
            case PacketCommandID.PCOMMAND_LC_CONNECT_UPDATE_NOTIFY:
                MsgSystem2.Instance.OnMessage("SYS_SERVER_CHECKING", 0L, 0L);
                CSLoginConnector.Instance.Disconnect();
                break;
            case PacketCommandID.PCOMMAND_LC_REACHED_DAILYNOTICE:
                // The daily-notice case reuses the generic system-error key with zero parameters.
                MsgSystem2.Instance.OnMessage("SYS_CONNECTFAIL_SYSTEM_ERROR", 0L, 0L);
                CSLoginConnector.Instance.Disconnect();
                break;
            case PacketCommandID.PCOMMAND_LC_REQUEST_LOGIN_OK:
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("PCOMMANDID_LC_REQUEST_LOGIN_OK");
                    }
					
                    // The first-time analytics event is sent before any payload field is read, so
                    // it fires even if parsing later fails.
                    TSingleton<SGIgawManager>.Instance.FirstTime("social_login");

                    int offset = 0;

                    CInputBuffer buf = new CInputBuffer(DataBuf, offset);
                
                    // The payload order is bind ID, recent account ID, recent account password,
                    // then the link result. The bind ID goes straight into the m_MobileBindID
                    // field, and the two account strings are kept in locals until after the
                    // quick-login check.
                    m_MobileBindID = buf.ReadAsciiString();
                    string strRecentAccountId = buf.ReadAsciiString();
                    string strRecentAccountPW = buf.ReadAsciiString();

                    // The link result is read as a 64-bit value and cast to GuestIDLinkResult. A
                    // value the enum does not name still casts and simply matches none of the
                    // branches below.
                    long lGuestIDLinkResult = buf.ReadVarint64();
                    GuestIDLinkResult guestIdResult = (GuestIDLinkResult)lGuestIDLinkResult;
                    
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log(guestIdResult.ToString());
                    }

                    if (guestIdResult == GuestIDLinkResult.IDLINKRESULTOK_ALREADYLINKED)      // 이미 계졍이 생성된 상태
                    {
                        PlayerPrefsInfo.Instance.SetUserLoginType(GlobalConfig.Instance.AccountLinkType);

                        // Resetting the stored guest info here means the linked account, not the
                        // guest identity, is what remains on the device.
                        CSLoginConnector.Instance.ResetGuestUserInfo();
                    }

                    // This chain is separate from the check above, so ALREADYLINKED runs that
                    // block and then matches nothing here. IDEXIST only resets guest info,
                    // NOTFOUND records a guest login and shows a notice, and any other result
                    // changes nothing.
                    if (guestIdResult == GuestIDLinkResult.IDEXIST)      // 이미 계졍이 생성된 상태
                    {
                        CSLoginConnector.Instance.ResetGuestUserInfo();
                    }
                    else if (guestIdResult == GuestIDLinkResult.IDLINKRESULTNOTFOUND)        // 게스트 로그인 경우
                    {
                        PlayerPrefsInfo.Instance.SetUserLoginType(UserLoginType.GUEST);

                        MsgSystem2.Instance.OnMessage("SYS_CHANGE_NOTICE_3", 0L, 0L);
                    }

                    // Both linking fields are cleared for every link result, after the branches
                    // above have read them.
                    GlobalConfig.Instance.IsAccountLinking = false;
                    GlobalConfig.Instance.AccountLinkType = UserLoginType.NONE;

                    string strUserID = PlayerPrefsInfo.Instance.GetRecentAccountId();
                    string strUserPW = PlayerPrefsInfo.Instance.GetRecentAcountPw();

                    string strGuestID = PlayerPrefsInfo.Instance.GetGuestId();
                    string strGuestPW = PlayerPrefsInfo.Instance.GetGuestPw();

                    if (GlobalConfig.Instance.IsSkipLoginWindow == false)
                    {
                    }

                    // The window "g11_6" is closed on every successful login, whatever the link
                    // result.
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g11_6");

                    // 빠른접속 정보가 없고, 선호하는 서버가 없다면 빠른 접속 보여주기.
                    if ((GlobalConfig.Instance.QuickLoginServerID == 0) && (string.IsNullOrEmpty(strUserID) == false))
                    {
                        // This block runs only when no quick-login server is set and a stored
                        // account ID exists. It closes "g11_1" and opens "g11_2" with the first
                        // positive server ID, trying previous, then recommended, then new, then
                        // first. For example, previous 0 and recommended 12 opens "g11_2" for
                        // server 12. If all four IDs are 0 or less, no window is opened.
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g11_1");

                        long lPreviousServer = CSGlobalGameServerInfo.Instance.GetPreviousLoginServerID();

                        if (lPreviousServer > 0)
                        {
                            TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0L, lPreviousServer, false);
                        }
                        else
                        {
                            long lRecommendedServer = CSGlobalGameServerInfo.Instance.GetRecommendedServerID();

                            if (lRecommendedServer > 0)
                            {
                                TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0L, lRecommendedServer, false);
                            }
                            else
                            {
                                long lNewServer = CSGlobalGameServerInfo.Instance.GetNewServerID();

                                if (lNewServer > 0)
                                {
                                    TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0L, lNewServer, false);
                                }
                                else
                                {
                                    long lFirst = CSGlobalGameServerInfo.Instance.GetFirstServerID();

                                    if (lFirst > 0)
                                    {
                                        TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_2", 0L, lFirst, false);
                                    }
                                }
                            }
                        }
                    }

                    // The account ID and password from the server replace the stored ones only
                    // after the quick-login check has used the old values.
                    PlayerPrefsInfo.Instance.SetRecentAccountId(strRecentAccountId);
                    PlayerPrefsInfo.Instance.SetRecentAcountPw(strRecentAccountPW);

                    // The login connection is closed even on success, once all the UI work above
                    // has been queued.
                    CSLoginConnector.Instance.Disconnect();
                    
                    // Ending the loading view is the last step, after the windows have been
                    // swapped.
                    TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
                }
                break;

            case PacketCommandID.PCOMMAND_LC_UPDATE_CABINET_NOTIFY:
                {
                    // Android and iPhone players get the update-message key, and every other
                    // platform (editor, desktop and so on) gets the other version message. In both
                    // cases the login connection is then closed.
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        MsgSystem2.Instance.OnMessage("SYS_VERSION_UPDATE", 0L, 0L);
                    }
                    else
                    {
                        MsgSystem2.Instance.OnMessage("SYS_VERSION_DISCORD", 0L, 0L);
                    }

                    CSLoginConnector.Instance.Disconnect();
                }
                break;

            case PacketCommandID.PCOMMAND_LC_GUESTIDGROUP:
                {
                    int offset = 0;

                    CInputBuffer buf = new CInputBuffer(DataBuf, offset);
                    // The layout is a 64-bit ID followed by two ASCII strings, the guest ID and
                    // then the guest password. All three are handed to the login connector
                    // together.
                    long l_ID = buf.ReadVarint64();
                    string strGuestID = buf.ReadAsciiString();
                    string strGuestPW = buf.ReadAsciiString();

                    CSLoginConnector.Instance.ReceiveGuestID(l_ID, strGuestID, strGuestPW);
                }
                break;
            
            case PacketCommandID.PCCOMMAND_LC_ACK_GAMESERVERLIST_INFO:
                {
                    // The server list is not parsed here. The raw buffer and its length go to
                    // MsgSystem2, which reads the entries itself.
                    MsgSystem2.Instance.OnMessageFromServer(dataLength , DataBuf);
                }
                break;
            
				case PacketCommandID.PCCOMMAND_GC_REQ_CMDREINFORCE_BIN_3 :
					{
						int offset = 0 ;

						CInputBuffer buf = new CInputBuffer( DataBuf, offset);

						// The payload is a single commander ID. The game-packet handler runs
						// first, then one reinforcement achievement event with count 1 is
						// reported.
						long CmdID = buf.ReadVarint64 () ;

						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_REQ_CMDREINFORCE_BIN_3 ( CmdID ) ; 
						
						TSingleton<SGGoogleManager>.Instance.AchivementEventOccur( AchievementEventName.commanderReinforce , 1 ) ;
					}
					break ; 
    		
				case PacketCommandID.PCCOMMAND_GC_REQ_CMDEVO_BIN_1 :
					{
						int offset = 0 ;

						CInputBuffer buf = new CInputBuffer( DataBuf, offset);

						// Evolution follows the same pattern as reinforcement: the commander ID
						// goes to its handler, then one evolution achievement event is reported.
						long CmdID = buf.ReadVarint64 () ;

						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_REQ_CMDEVO_BIN_1 ( CmdID ) ; 
						
						TSingleton<SGGoogleManager>.Instance.AchivementEventOccur( AchievementEventName.commanderEvolution , 1 ) ;
					}
					break ; 
    		
				case PacketCommandID.PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1:
					{
						int offset = 0;
						CInputBuffer buf = new CInputBuffer(DataBuf, offset);
						// The compose result carries only the commander ID and reports no
						// achievement.
						long CmdID = buf.ReadVarint64();
                		TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CMD_COMPOSE_COMPLETE_BIN_1(CmdID);
					}
					break;
				
				case PacketCommandID.PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1:
					{
						int offset = 0;
						CInputBuffer buf = new CInputBuffer(DataBuf, offset);
						// The awaken result likewise carries one commander value and goes straight
						// to its handler.
						long TargetCMD = buf.ReadVarint64();
                		TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_AWAKEN_CMD_BIN_1(TargetCMD);
					}
					break;

				case PacketCommandID.PCCOMMAND_GC_END_SELL_ITEM_BIN_0 :
					{
						// Ending an item sale carries no payload; the handler is called with no
						// arguments.
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_END_SELL_ITEM_BIN_0 () ; 
					}
					break ; 

				case PacketCommandID.PCCOMMAND_GC_END_DMT_ITEM_BIN_0 :
					{
						// Decomposition has no payload to read. After the handler runs, one
						// decomposition achievement event is reported.
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_END_DMT_ITEM_BIN_0 () ; 
						
						TSingleton<SGGoogleManager>.Instance.AchivementEventOccur( AchievementEventName.itemDecomposition , 1 ) ;
					}
					break ; 
				case PacketCommandID.PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1 :
					{
						// The improve result is forwarded whole, so its field layout is parsed
						// inside the CSGamePacket handler.
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_IMPROVE_ITEM_BIN_1 ( dataLength , DataBuf ) ; 
					}
		            break;

				case PacketCommandID.PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1 :
					{
						// The enhance result is forwarded whole like the improve result, and one
						// enhancement achievement event is reported after the handler.
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_ENHANCE_ITEM_BIN_1 ( dataLength , DataBuf ) ; 
						
						TSingleton<SGGoogleManager>.Instance.AchivementEventOccur( AchievementEventName.itemEnhance , 1 ) ;
					}
					break ; 
				case PacketCommandID.PCCOMMAND_GC_RES_SMT_ITEM_BIN_1 :
					{
						// The SMT, remodel, manufacture and jewel-change results below are all
						// forwarded as buffer and length without local parsing.
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_SMT_ITEM_BIN_1 ( dataLength , DataBuf ) ; 
					}
					break ; 

				case PacketCommandID.PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1 :
					{
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_REMODEL_ITEM_BIN_1 ( dataLength , DataBuf ) ; 
					}
					break ; 
				case PacketCommandID.PCCOMMAND_GC_RES_MNF_ITEM_BIN_1 :
					{
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_MNF_ITEM_BIN_1 ( dataLength , DataBuf ) ; 
					}
					break ; 
				case PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3 :
					{
						TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_CHANGE_JEWEL_PAR3 ( dataLength , DataBuf ) ; 
					}
					break ; 

				case PacketCommandID.PCCOMMAND_GC_DELETE_ITEM_BIN_VAR1 :
					{
						int offset = 0 ;
						CInputBuffer buf = new CInputBuffer( DataBuf, offset);
						// The item ID is removed from the local player's own nation through
						// myPlayerInfoManager. The packet carries no owner ID.
						long Item = buf.ReadVarint64 () ;
						myPlayerInfoManager.GetMyNation().DeleteItem(Item);
					}
					break;

				// 테스트 패킷 처리.
				case PacketCommandID.PCCOMMAND_CG_TESTPACKET:
					// Test packets are passed on whole to OnTestPacket with the length first, then
					// the buffer.
					OnTestPacket( dataLength , DataBuf);
					break;

				// Commander inventory
				case PacketCommandID.PCCOMMAND_GC_EQUIPITEM_BIN_VAR2 :
					{
		                int offset = 0;
		                CInputBuffer buf = new CInputBuffer(DataBuf, offset);
		                // The equip packet holds three 64-bit fields in the order commander, slot
		                // type, item UID. The unequip case below uses the same layout and order.
		                long CmdID = buf.ReadVarint64();
		                long SlotType = buf.ReadVarint64();
		                long ItemUID = buf.ReadVarint64();
		                TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_EQUIPITEM_BIN_VAR2 ( CmdID , SlotType , ItemUID ) ; 
					}
		            break;

		        case PacketCommandID.PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2 :
					{
		                int offset = 0;
		                CInputBuffer buf = new CInputBuffer(DataBuf, offset);
		                long CmdID = buf.ReadVarint64();
		                long SlotType = buf.ReadVarint64();
		                long ItemUID = buf.ReadVarint64();
		                TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_UNEQUIPITEM_BIN_VAR2 ( CmdID , SlotType , ItemUID ) ; 
					}
		            break;

				// 장착 공간 확장.
			case PacketCommandID.PCCOMMAND_GC_ACK_EXPENDITEMSLOT:
				{
                    // Expanding equipment slots carries no payload; the handler reloads whatever
                    // it needs.
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_EXPENDITEMSLOT();
				}
                break;

			// 보석 장착 공간 확장
			case PacketCommandID.PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3:
				{
					int nOffset = 0;
					CInputBuffer Buf = new CInputBuffer(DataBuf, nOffset);

					// The jewel slot extension holds, in order, a UID, a slot index and a jewel
					// UID, all passed on unchanged.
					long lUID		= Buf.ReadVarint64();
					long lSlotIndex	= Buf.ReadVarint64();
					long lJewelUID	= Buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_EXTEND_JEWELSLOT_PAR3(lUID, lSlotIndex, lJewelUID);
				}
				break;
				
			case PacketCommandID.PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR");
					}
                    // The summon result is forwarded whole after an optional debug log.
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SUMMON_CMD_ACK_BIN_VAR(dataLength, DataBuf);
				}
                break;

			case PacketCommandID.PCCOMMAND_GC_RESULT_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_RESULT_VAR1");
					}
                    // This result packet goes to the mileage handler with its raw buffer and
                    // length.
                    TSingleton<CSGamePacket>.Instance.OnRcv_ResultMileage(dataLength, DataBuf);
                }
                break;

			case PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1:
				{
                    // The squad-change answer is forwarded whole, while the commander-position
                    // confirm below carries no payload.
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_REQUEST_CHANGE_SQUARD_TEAM_BIN_VAR1(dataLength, DataBuf);
                }
                break;

			case PacketCommandID.PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1:
                {
                    int nOffset = 0;
                    CInputBuffer Buf = new CInputBuffer(DataBuf, nOffset);

                    // Using an item to go to war returns a single state value, passed on as read.
                    long lState = Buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1(lState);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_BUSY_TIME_INFO_VAR:
                {
                    // Busy-time data is handled only while "g10_17" is active and its manager can
                    // be fetched. Otherwise the packet is dropped. This call takes the buffer
                    // first and the length second.
                    if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_17"))
                    {
                        CSG10_17 g10_17 = (CSG10_17)TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_17");
                        if (null != g10_17)
                            g10_17.UpdateData(DataBuf, dataLength);
                    }
                }
                break;

			case PacketCommandID.PCCOMMAND_GC_UPDATE_SERVERACTION_VAR :
			{
				// The server-action packet is a run of (var ID, value) pairs with no count field,
				// so dataLength alone decides how many pairs are read.
				List<VarDataPair> _varDataPairList = new List<VarDataPair>();

				int offset = 0 ;

				// The loop runs while bytes remain. Each pass builds a fresh reader at the current
				// offset and reads one 32-bit ID and one 64-bit value.
				while( dataLength > 0 )
				{
					CInputBuffer buf = new CInputBuffer( DataBuf , offset ) ;

					int iVar = buf.ReadVarint32() ;
					long iVarData = buf.ReadVarint64() ;

					// The offset and the remaining length both move by the bytes the reader
					// consumed. For example, with dataLength 9 and 3-byte pairs, three pairs are
					// read and the loop stops at 0. A pass that consumed nothing would never lower
					// dataLength.
					offset += buf.Length() ;
					dataLength -= buf.Length() ;
					
					VarDataPair _varDataPair = new VarDataPair() ;
					_varDataPair.Var = iVar ;
					_varDataPair.Value = iVarData ;
					
					_varDataPairList.Add(_varDataPair) ;
				}
				
				// The full list is stored in the battle data every time. The battle controller is
				// told to reapply it only once the battle has started, so updates that arrive
				// earlier wait in the stored data.
				CSBattleObjectMgr.Instance.m_Battledata.UpdateActionList( _varDataPairList ) ;
	
				if(CSBattleObjectMgr.Instance.IsBattleStarted)
				{
					CSBattleObjectMgr.Instance.GetBattleController().UpdateActionListFromServer();
				}
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_UPDATE_VAR1 :
			{
				//플레이어 주변에서 레벨이 변한 사람이 있으면 갈아서 끼우고 UI콜하기.
				List<VarDataPair> _varDataPairList = new List<VarDataPair>() ;

				int offset = 0 ;
				
				CInputBuffer buf = new CInputBuffer( DataBuf , offset ) ;
				
				// The layout is the account ID, one 32-bit var ID and one 64-bit value, which
				// makes a list of exactly one pair.
				long aid = buf.ReadVarint64() ;

				int varID = buf.ReadVarint32() ;
				long varValue = buf.ReadVarint64() ;

				VarDataPair _varDataPair = new VarDataPair() ;
				_varDataPair.Var = varID ;
				_varDataPair.Value = varValue ;
				_varDataPairList.Add(_varDataPair) ;

				// The player is looked up by the account ID in the packet, so this can update
				// players other than the local one.
				PlayerInfoManager playerInfo = Instance.GetPlayerInfo(aid);
				
				Instance.UpdateNormalData( playerInfo , _varDataPairList , aid) ;
				
				if(Instance.IsDBDataDownLoaded)
				{
				}
				
				// After every such update, the level from GetPlayerLevel(0L) is reported as the
				// player-level achievement value. That level is fetched independently of aid.
				long userLevel = CSUsersInfo.Instance.GetPlayerLevel(0L);
				TSingleton<SGGoogleManager>.Instance.AchivementEventOccur( AchievementEventName.playerLevel , userLevel ) ;
			}
			break ;

			case PacketCommandID.PCCOMMAND_GC_CREATE_BUILDING_BIN_VAR3:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// The layout is a 16-bit result, then the building ID. A positive result
					// triggers nothing. A result of 0 or less only writes an error log in debug
					// builds.
					short shResult = buf.ReadVarint16();
					long lBuildingID = buf.ReadVarint64();

					if (shResult > 0)
					{
					}
					else
					{
						if (CSUtils.IsDebug() == true)
						{
							Debug.LogError("Building Create Failed.");
						}
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_MOVE_BUILDING_BIN_VAR5:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// Moving a building returns a result, the building ID and two 32-bit values.
					// As with creation, only a non-positive result is acted on, through a debug
					// log.
					short lResult = buf.ReadVarint16();
					long lBuildingID = buf.ReadVarint64();
					int  nWeight = (int)buf.ReadVarint32();
					int nHeight = (int)buf.ReadVarint32();

					if (lResult > 0)
					{
					}
					else
					{
						if (CSUtils.IsDebug() == true)
						{
							Debug.LogError("Building Move Failed.");
						}
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_DELETE_BUILDING_BIN_VAR3:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// Deleting a building uses the same result-then-ID layout and the same
					// debug-only failure log.
					short lResult = buf.ReadVarint16();
					long lBuildingID = buf.ReadVarint64();

					if (lResult > 0)
					{
					}
					else
					{
						if (CSUtils.IsDebug() == true)
						{
							Debug.LogError("Building Delete Failed.");
						}
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_BUY_BUILDING_BIN_VAR2:
				// Building purchases take no client action here, and nothing is read from the
				// payload.
				break;

            case PacketCommandID.PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2:
                {
                    int offset = 0;
                    CInputBuffer buf = new CInputBuffer(DataBuf, offset);

                    // The result comes first, then the commander ID. The upgrade handler runs only
                    // for a positive result, so 0 or a negative value just logs in debug builds.
                    long lResult = buf.ReadVarint64();
                    long lCMDID = buf.ReadVarint64();
                    
                    if (lResult > 0)
                    {
                        TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RES_UPGRADE_STAR_BIN_VAR2(lCMDID);
                    }
                    else
                    {
                        if (CSUtils.IsDebug() == true)
                        {
                            Debug.LogError("Constellation Upgrade Failed.");
                        }
                    }
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_UPGRADED_STISKILL_BIN_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_UPGRADED_STISKILL_BIN_VAR1");
					}
					
                    CInputBuffer buf = new CInputBuffer(DataBuf, 0);

                    // The result is read with the 32-bit varint reader and widened to long, then
                    // written to the error log without the debug check.
                    long lResult = buf.ReadVarint32();
                    Debug.LogError(lResult);
                    
                    // A result of 0 records the skill-tree reset event, and any other value
                    // records the plain skill-tree event.
                    if (lResult == 0L)
                        TSingleton<SGIgawManager>.Instance.Retention("act_skilltree_init");
                    else
                        TSingleton<SGIgawManager>.Instance.Retention("act_skilltree");

                    // The "g13_3" children are sent an update message first. If the window exists,
                    // its mask is refreshed, and a skill learn state is set only for a positive
                    // result. With result 0, for example, the mask updates but no skill is marked
                    // learned.
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g13_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g13_3");
                    CSG13_3 g13_3 = (CSG13_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g13_3");
                    if (g13_3)
                    {
                        g13_3.UpdateMask();
                        if (lResult > 0)
                            g13_3.SetSkillLearnState(lResult, true);
                    }
				}
				break;

			// 플레이어 삭제
			case PacketCommandID.PCCOMMAND_GC_DELETE_PLAYER_BIN_VAR1:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The AID is read with the 32-bit reader. The removal targets the local
					// player's nation, found through GetMyAID, not a nation looked up by this AID.
					long AID = buf.ReadVarint32();

					PlayerInfoManager playerInfo = GetPlayerInfo(Instance.GetMyAID());
					Nation nation = playerInfo.GetMyNation() ;
					if ( null != nation)
					{
						// Success or failure of the removal only changes which debug line is
						// written; no UI is refreshed here.
						if( nation.DeletePlayerBuf(AID) )
						{
							if ( CSUtils.IsDebug() )
								Debug.Log("DeletePlayerBuf succeed ");
						}
						else
						{
							if ( CSUtils.IsDebug() )
								Debug.Log("DeletePlayerBuf failed ");
						}
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The star change result is a single value, passed on unchanged.
					long lResult = buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CHANGE_STAR_ACK_BIN_VAR1(lResult);
				}
				break;

			// 미확장 부대장 정보 초기화.
			case PacketCommandID.PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The value read here goes to the init handler, which resets commanders that
					// were not expanded.
					long lMaySlots = buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_INIT_MOS_BIN_VAR1(lMaySlots);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// Completing a type change returns only the commander UID.
					long lCommanderUID = buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CMD_CHANGE_MOSTYPE_COMPLETE_BIN_1(lCommanderUID);
				}
				break;

			// 부대원 확장 결과 응답.
			case PacketCommandID.PCCOMMAND_GC_ACK_ADD_CMDSLOT:
				{
                    // The answer to adding commander slots has no payload.
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_ADD_CMDSLOT();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_RESULT_USING_CMDEXPITEM_VAR2:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The UID comes first and the current experience second; the handler gets them
					// in that order.
					long CommanderUID = buf.ReadVarint64();
					long l_CurEXPVar = buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_ResultUseCmdExpItem(CommanderUID, l_CurEXPVar);
				}
				break;

			// 부대장 타입에 따른 스킬 갯수 초기화
			case PacketCommandID.PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The one value is the active skill slot count used to reset the skill counts
					// for the commander's type.
					long activeSkillSlots = buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_INIT_CMDSKILL_ONLYVALUE_BIN_VAR1(activeSkillSlots);
				}
				break;

			// Active Sklll Change result
		case PacketCommandID.PCCOMMAND_GC_ACTIVE_SKILL_RESULT:
			{
				CInputBuffer Buf = new CInputBuffer(DataBuf, 0);
				
				// The commander UID is looked up through the lowercase instance reference. An
				// unknown UID leaves this case without showing anything.
				long lCommanderUID = Buf.ReadVarint64();

                Commander pCommander = instance.GetCommander(lCommanderUID);
				
				if(pCommander != null)
				{
					long lActiveSkillList;
					// Two values are fetched from the commander's data by the keys 40130L and
					// 130L, written into the locals through out parameters.
					pCommander.GetData(40130L, out lActiveSkillList);
					long lPassiveSkillList;
					pCommander.GetData(130L, out lPassiveSkillList);

					// The list holds the active value twice, then the passive value twice. It is
					// passed as the sixth argument of the skill-change message.
					List<long> list = new List<long>();

					list.Add( lActiveSkillList );
					list.Add( lActiveSkillList );
					
					list.Add( lPassiveSkillList );
					list.Add( lPassiveSkillList );

                    MsgSystem2.Instance.OnMessage("SYS_CMD_SKILL_CHANGE_RESULT", 0L, 0L, null, null, list );
                }

			}
			break;

			case PacketCommandID.PCOMMAND_GC_CMD_POSITION_BIN_ARRIVE_VAR5:
                {
                    int offset = 0;

                    CInputBuffer buf = new CInputBuffer(DataBuf, offset);

                    // The five fields are, in order, commander ID, old position, new position,
                    // guild ID and delay. They go to the battle manager in that same order.
                    long CMDID = buf.ReadVarint64();
                    long l_old = buf.ReadVarint64();
                    long l_new = buf.ReadVarint64();
                    long l_guildID = buf.ReadVarint64();
                    long l_delayTimeSec = buf.ReadVarint64();
            
                    CSBattleObjectMgr.Instance.ProcessCommanderChangePosition(CMDID,  l_old  ,  l_new  ,  l_guildID ,  l_delayTimeSec);
                    
                    if ( CSUtils.IsDebug() )
					{
                        Debug.Log("POS Arrived CMDID:" + CMDID + " l_old: " + l_old + " l_new: " + l_new + " l_delay: " + l_delayTimeSec);
					}	

                }
                break;

			case PacketCommandID.PCCOMMAND_GC_CHAT_BIN_VAR2:
				{
					
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					
					// A chat line has eight varints followed by two Unicode strings, the text and
					// then the sender name. Any change in the server's order would shift every
					// later field.
					long lAID = buf.ReadVarint64();
					long lchannelID = buf.ReadVarint64();
					long lparType = buf.ReadVarint64();
					long lparValueTID = buf.ReadVarint64();
					long lparValueUID = buf.ReadVarint64();
					long lbeforePar1 = buf.ReadVarint64();
					long lafterPar1 = buf.ReadVarint64();
					long sendByGM = buf.ReadVarint64();
					string lstrChatText = buf.ReadUnicodeString();
					string lName = buf.ReadUnicodeString();

					// Chat sent by a GM is delivered through LeanTween after a 1.0 second delay.
					// Other chat goes straight to the chat manager. The lambda captures locals
					// that are never changed, so the delayed call sees the values read here.
					if (sendByGM > 0L)
					{
						float fdelay = 1.0f;
						LeanTween.delayedCall(fdelay, () => CSChatManager.Instance.OnReceiveChat(lAID, lchannelID, lparType, lparValueTID, lparValueUID, lbeforePar1, lafterPar1, lstrChatText, lName));
					}
					else
					{
						CSChatManager.Instance.OnReceiveChat(lAID, lchannelID, lparType, lparValueTID, lparValueUID, lbeforePar1, lafterPar1, lstrChatText, lName);
					}
				}	
				break;
			
			case PacketCommandID.PCCOMMAND_GC_WHISPER_BIN_VAR4:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
				
					// The whisper layout differs from chat. It is channel, AID, name, three 64-bit
					// parameters, then two Unicode strings.
					long lchannelID = buf.ReadVarint64();
					long AID = buf.ReadVarint64();
					string strName = buf.ReadUnicodeString();

					long lparType = buf.ReadVarint64();
					long lparValueTID = buf.ReadVarint64();
					long lparValueUID = buf.ReadVarint64();

					string lstrChatText = buf.ReadUnicodeString();
					string lName = buf.ReadUnicodeString();

					// The chat manager gets this whisper with every type and value argument set to
					// 0.
					CSChatManager.Instance.OnReceiveChat(AID, lchannelID, 0, 0, 0, 0, 0, lName, strName);

					// When the whisper's AID is the local player's own, the whisper channel is set
					// up from the UID parameter and the chat text.
					if (AID == instance.GetMyAID())
					{
						CSChatManager.Instance.SetChannelWhisper(lparValueUID, lstrChatText);
					}
				}	
				break;			

			case PacketCommandID.PCCOMMAND_GC_PVE_BATTLE_RESULT:
				{
					// This battle result and the five below it are forwarded whole with the buffer
					// first and the length second, the reverse of the item-result handlers.
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_PVE_BATTLE_RESULT(DataBuf , dataLength) ;
				}
				break ; 

			// 혼돈의 던전 결과
			case PacketCommandID.PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CHAOS_BATTLE_RESULT_BIN_VAR6(DataBuf , dataLength) ;
				}
				break ; 

			// 프리 배틀 결과
			case PacketCommandID.PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_FREEWAR_BATTLE_RESULT_BIN_VAR6(DataBuf , dataLength) ;
				}
				break ; 

			// 듀얼 배틀 결과
			case PacketCommandID.PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_DUEL_BATTLE_RESULT_BIN_VAR2(DataBuf , dataLength) ;
				}
				break ; 

			// 경쟁전 결과
			case PacketCommandID.PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_COMPETE_BATTLE_RESULT_BIN_VAR5(DataBuf , dataLength) ;
				}
				break ; 

			// 취장전 결과
			case PacketCommandID.PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_BATTLE_RESULT_BIN_VAR5(DataBuf , dataLength) ;
				}
				break ; 

			// 레이드 결과
			case PacketCommandID.PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_RAID_BATTLE_RESULT_BIN_VAR10(DataBuf , dataLength) ;
				}
				break ; 

			// 채팅을 요청한 유저 정보를 받는다.
			case PacketCommandID.PCCOMMAND_GC_USER_CHATLINKINFO_BIN_VAR1:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// The user ID is read only while the chat manager has a pending user-info
					// request. The flag is then cleared, so a further packet of this type is
					// ignored until another request sets it.
					if (CSChatManager.Instance.IsRequestUserInfo == true)
					{
						long lAID = buf.ReadVarint64();
						CSGameConnector.Instance.OnReceive_ChatLInkInfo_User(lAID);
						CSChatManager.Instance.IsRequestUserInfo = false;
					}
				}	
				break;

			// 채팅에 링크된 유저의 부대장 정보 얻기.
			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_CHATLINKINFO_CMD_PAR2:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// A linked champion is described by its template ID and grade, read in that
					// order.
					long lCMDTID = buf.ReadVarint64();
					long lCMDGRADE = buf.ReadVarint64();
					CSGameConnector.Instance.OnReceive_ChatLInkInfo_Champion(lCMDTID, lCMDGRADE);
				}	
				break;

			// 채팅에 링크된 유저의 파편(아이템) 정보 얻기.
			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_CHATLINKINFO_ITEM_PAR2:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// A linked item uses the same template-then-grade layout as a linked champion.
					long lITEMTID = buf.ReadVarint64();
					long lITEMGRADE = buf.ReadVarint64();
					CSGameConnector.Instance.OnReceive_ChatLInkInfo_Item(lITEMTID, lITEMGRADE);
				}	
				break;				

			case PacketCommandID.PCCOMMAND_GC_WITHDRAW_GUILD_BIN_VAR2:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_WITHDRAW_GUILD_BIN_VAR2");
					}
					// Most guild packets below are passed to GuildManager as the raw buffer only,
					// without a length. The manager reads each fixed layout itself.
					GuildManager.Instance.OnReceive_Guild_WithDraw( DataBuf ) ;
				}
				break;
				
			// 추천 길드와 전체 길드리스트.
			case PacketCommandID.PCCOMMAND_GC_RECOMMENDEDGUILDLIST_BIN:
				{
					// The recommended and full guild lists are the two guild handlers that also
					// receive dataLength, since they carry a variable number of entries.
					GuildManager.Instance.OnReceive_GuildList_Recommand( DataBuf , dataLength ) ;
				}
				break;

			//길드 정보 얻기.
			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDINFO_BIN_VAR2:
				{
					GuildManager.Instance.OnReceive_GuildInfo( DataBuf ) ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_RECOMMENDEDGUILDLIST_BIN:
				{
					// The completion packet for the recommended list has no data; it only tells
					// GuildManager the list is finished.
					GuildManager.Instance.OnReceive_GuildList_Recommand_Complete() ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_GUILDLIST_BIN:
				{
					GuildManager.Instance.OnReceive_GuildList( DataBuf , dataLength ) ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDLIST_BIN_VAR2:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_COMPLETE_GUILDLIST_BIN_VAR2");
					}
					GuildManager.Instance.OnReceive_GuildList_Complete( DataBuf ) ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_FINDED_GUILD_BIN_VAR1 :
			{
				int offset = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, offset);
				// The found guild's ID is read even when the search window is missing. It is used
				// only if "g1_29" exists.
				long gID = buf.ReadVarint64() ;

				if( TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_29") )
				{
					CSG1_29 g1_29 = (CSG1_29)	 TSingleton<UIPrefabManager>.Instance.GetUIManager("g1_29");
					// The after-search flag is set before the update message, so the window is
					// already in search mode when it handles the guild ID.
					g1_29.IsAfterSearch = true;
                    TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_29", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0L, gID, "g1_29");
				}
			}
			break;

			//길드 생성 완료  2012.05.20.
			case PacketCommandID.PCCOMMAND_GC_COMPLETE_MAKEGUILD_BIN_VAR2:
				{
					// Guild creation is completed locally first. The request for the guild's agit
					// is sent only afterwards.
					GuildManager.Instance.OnReceive_MakeGuild_Complete( DataBuf );
					GuildManager.Instance.Request_CreateGuildAgit() ;
				}
				break;

			// 길드가 해산 되었음. 로비로 이동해야 함. 2012.05.20.
			case PacketCommandID.PCCOMMAND_GC_NOTIFYLOG_DELETE_GUILD_BIN_PAR1:
				{
					GuildManager.Instance.OnReceive_Guild_Deleted( DataBuf ) ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_GUILDPLAYERLIST_BIN_VAR8_ET :
			{
				GuildManager.Instance.OnReceive_Guild_PlayerList( DataBuf ) ;
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDPLAYERLIST_BIN_VAR1:
				{
					GuildManager.Instance.OnReceive_Guild_PlayerList_Complete( DataBuf ) ;
					// Once the full guild member list has arrived, input is unblocked and any
					// pending guild reset request is cancelled.
					TSingleton<CSUIManagerUtils>.Instance.PreventInput( false ) ;
					TSingleton<CSUIManagerUtils>.Instance.CancelResetGuildRequest() ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SENDING_GUILDNOTICE_BIN_VAR5 :
			{
				GuildManager.Instance.OnReceive_Guild_Notice( DataBuf ) ;
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_SENDING_GUILDINTRODUCING_BIN_VAR5 :
			{
				GuildManager.Instance.OnReceive_Guild_Intro( DataBuf ) ;
			}
			break;

			// 전체 길드 정보 업데이트 
			case PacketCommandID.PCCOMMAND_GC_SENDING_GUILDINFO_BIN_VAR5 :
			{
				// This updates one value of a guild's info, unlike the full info packet handled
				// earlier.
				GuildManager.Instance.OnReceive_GuildInfo_OneVar( DataBuf ) ;			
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_SENDING_MEMDUTY_BIN_VAR3 :
			{
				GuildManager.Instance.OnReceive_Update_Guild_Memduty( DataBuf ) ;
			}
			break;
			
			case PacketCommandID.PCCOMMAND_GC_BANNED_USER_BIN_VAR2 :
			{
				GuildManager.Instance.OnReceive_Guild_Banned( DataBuf ) ;
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_SUCCESS_REQUEST_APPLYING_TOGUILD_PAR2 :
			{
				GuildManager.Instance.OnReceive_apply_guild( DataBuf ) ;
			}
			break;

			//길드 관련 SynchError_Structure
			case PacketCommandID.PCCOMMAND_GC_GUILDSYNCH_ERROR_PAR4 :
			{
				// Guild sync errors are passed to GuildManager, which decides what to show.
				GuildManager.Instance.OnReceive_Guild_Error( DataBuf ) ;
			}
			break;

			// 국기 변경 완료. 
			case PacketCommandID.PCCOMMAND_GC_COMPLTE_CHANGE_GUILDSFLAG_VAR0 :
			{
                if ( CSUtils.IsDebug() )
                {
                    Debug.Log("PCCOMMAND_GC_COMPLTE_CHANGE_GUILDSFLAG_VAR0");
                }
                
                // Each flag window is refreshed only if its manager exists. Either, both or
                // neither may be updated.
                bool bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17");
                if( bActiveUI )
                {
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17_2_0_0_Flag");			
                }
                
                bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_16");
                if( bActiveUI )
                {
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16_0_0_0_Icon");		
                }
            }
            break;

			// 유저 동맹명 갱신.
			case PacketCommandID.PCCOMMAND_GC_LOADED_UPDATEUSERINFO_BIN_VAR3:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// The account ID comes first, then the new name as a Unicode string. The user
					// info cache is updated for any player.
					long lAID = buf.ReadVarint64();
					string name = buf.ReadUnicodeString();
					CSUsersInfo.Instance.UpdateUserPlayerNameInfo( name, lAID);
				}	
				break;

			// 부대장 IGAOBJ 버프 확인
			case PacketCommandID.PCOMMAND_GC_HARVEST_BIN_VAR3:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_HARVEST_BIN_VAR3");
					}
					// The harvest packet holds the commander, a result and a return value. The
					// "g18_1" window gets them only if it exists, but the collect retention event
					// is recorded either way.
					CInputBuffer buf = new CInputBuffer( DataBuf, 0 ) ;
					long TargetCMD = buf.ReadVarint64();
					long lResult = buf.ReadVarint64();
					long lRet = buf.ReadVarint64();
					CSG18_1 igaObjUI = (CSG18_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g18_1");
					if (null != igaObjUI)
                        igaObjUI.OnReceiveHarvest(TargetCMD, lResult, lRet);
					TSingleton<SGIgawManager>.Instance.Retention("act_collect");
				}
				break;

			case PacketCommandID.PCOMMAND_GC_ACK_COLLECTION_SILVER_INFO_VAR2:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_ACK_COLLECTION_SILVER_INFO_VAR2");
					}

					// Only the commander is read here. It goes to "g18_1" if that window exists,
					// and otherwise it is dropped.
					CInputBuffer buf = new CInputBuffer( DataBuf, 0 ) ;
					long TargetCMD = buf.ReadVarint64();
					CSG18_1 igaObjUI = (CSG18_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g18_1");
					if (null != igaObjUI)
						igaObjUI.OnReceiveRequestAccum(TargetCMD);
				}
				break;

			// 퀘스트 이동 완료 패킷 수신
			case PacketCommandID.PCCOMMAND_PVE_QUESTBUILDING_ENTERED_BIN_VAR2:
				{
					// Entering a quest building is reported under the Move quest group with an
					// empty string argument. Its return value leads to no action.
					CInputBuffer buf = new CInputBuffer( DataBuf, 0 ) ;
					long QuestID = buf.ReadVarint64();

                    if ( !TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered( (long) PersonalQuestGroupType.Move , QuestID, "" ) )
                    {
                    }

				    // 퀘스트 데이터를 지나가는 곳에 표시 O/X.
                    TSingleton<CSUIManagerUtils>.Instance.UpdateQuestGuideUI();
				}
				break;

			// 미션 달성상태 수신.
			case PacketCommandID.PCCOMMAND_PVE_GUILDMISSION_ENTERED_BIN_VAR2:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// Entering a mission is reported under the Mission group. The guide UI, that
					// mission's UI and the alarms are then refreshed in order.
					long l_QuestIndex = buf.ReadVarint64();

                    // 능동적으로 처리. 
                    if(  ! TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered((long)PersonalQuestGroupType.Mission, l_QuestIndex, ""))
                    {
                    }

				    // 퀘스트 데이터를 지나가는 곳에 표시 O/X.
                    TSingleton<CSUIManagerUtils>.Instance.UpdateQuestGuideUI();

                    TSingleton<CSUIManagerUtils>.Instance.UpdateMissionUI(l_QuestIndex);

                    TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
                    
                    // 튜토리얼 시작.
                    if (l_QuestIndex == 10001)
                    {
                        // Quest index 10001 records the first-step event.
                        TSingleton<SGIgawManager>.Instance.FirstTime("tutorial_firststep_clear");
                    }

                    if (l_QuestIndex >= 21001 && l_QuestIndex <= 21049)
                    {
                        // 만약 모드 던전 이라면.
                        long dif = l_QuestIndex - 21000 + 1;
                        
                        // Levels 3 to 9 are each reported. From 10 to 50 only even levels are
                        // reported, so 21010 (level 11) sends nothing while 21011 (level 12) sends
                        // "level_12". Level 2 never sends.
                        if (dif >= 3 && dif < 10)
                        {
                            TSingleton<SGIgawManager>.Instance.FirstTime("level_" + dif);
                        }
                        else if (dif >= 10 && dif <= 50 && dif % 2 == 0)
                        {
                            TSingleton<SGIgawManager>.Instance.FirstTime("level_" + dif);
                        }
                    }

                    if (l_QuestIndex >= 20001 && l_QuestIndex <= 20218)
                    {
                        // 스테이지 던전.
                        long stage = l_QuestIndex % 100;
                        long chap2 = l_QuestIndex / 100 % 10;
                        long chap1 = (stage - 1) / 6 + 1;
                        long dic = stage - (chap1 - 1) * 6;

                        System.Text.StringBuilder s = new System.Text.StringBuilder();

                        // Across 20001 to 20218 the hundreds digit is only 0, 1 or 2, so one of
                        // the three prefixes is always appended.
                        if (chap2 == 0) s.Append("easy_");
                        else if (chap2 == 1) s.Append("nor_");
                        else if (chap2 == 2) s.Append("hrd_");

                        s.Append("chap"); s.Append(chap1);
                        s.Append("_stage"); s.Append(dic);

                        TSingleton<SGIgawManager>.Instance.FirstTime(s.ToString());
                    }
				}
				break;

			case PacketCommandID.PCCOMMAND_PVE_MISSION_ENTERED_BIN_VAR4 :
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// This variant takes the quest type from the packet instead of a fixed group
					// and does no UI refresh afterwards.
					long QuestType = buf.ReadVarint64();
					long l_QuestIndex = buf.ReadVarint64();

                    if( ! TSingleton<QuestDialogManager>.Instance.OnQuestEventEntered(QuestType, l_QuestIndex, "") )
                    {
                    }
				}
				break;

				// 닉네임 변경 요청 결과.
			case PacketCommandID.PCCOMMAND_GC_ACK_REQ_CHANGENAME_BIN_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
                        Debug.Log("PCCOMMAND_GC_ACK_REQ_CHANGENAME_BIN_VAR1");
                    }

					int offset = 0;
					CInputBuffer buf = new CInputBuffer( DataBuf, offset);
                    long l_Result = buf.ReadVarint64();

                    // A result of 1 means the name already exists, so the loading view ends and
                    // the character prompt is shown again. Any other value is treated as success.
                    if ( l_Result == 1 )
                    {
                        if ( CSUtils.IsDebug() )
                        {
                            Debug.Log("같은 이름 존재.");
                        }
						TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();

					    OnInsertAnotherCharacter() ;
                    }
                    else
                    {
						TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();

						if ( CSUtils.IsDebug() )
                            Debug.Log("이름 변경 성공.");

						// On success the naming window "g11_4" is closed. The material inventory
						// is reopened only if "g4_1" is active, so the shown currency reflects the
						// name-change cost.
						TSingleton<UIPrefabManager>.Instance.UIDelete("g11_4");

						// 재화 갱신)
						if ( TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_1"))
                        {
                            CSG4_1 g4_1 = (CSG4_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g4_1");
							g4_1.OnOpenUI(CSEnum.INVENTORY.WINDOW_TYPE.MATERIAL, false);
						}
                    }                    
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHANGE_USERNAME_BIN_VAR2:
                {
                    int offset = 0;

                    CInputBuffer buf = new CInputBuffer(DataBuf, offset);

                    long lAID = buf.ReadVarint64();

                    string strUserName = buf.ReadUnicodeString();
                    if ( CSUtils.IsDebug() )
                    {
                        Debug.Log("바뀐 이름 " + strUserName);
                    }

                    // Name changes are stored for every account. The name label in "g2_1" is
                    // refreshed only when the account is the local player's own.
                    CSUsersInfo.Instance.UpdateUserPlayerNameInfo(strUserName, lAID);

                    long myAID = Instance.GetMyAID();
                    
                    if (lAID == myAID)
                    {
                        TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_1_1_2_1_Name");
                    }
                }
                break;

			// 길드명 변경 결과.
			case PacketCommandID.PCCOMMAND_GC_ACK_REQ_CHANGE_GUILDNAME_BIN_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_ACK_REQ_CHANGE_GUILDNAME_BIN_VAR1");
					}
					CInputBuffer buf = new CInputBuffer( DataBuf, 0);
					// The rename result value goes as is to the game-packet handler.
					long result = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRcv_GuildRename(result);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CHANGE_GUILDNAME_BIN_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_CHANGE_GUILDNAME_BIN_VAR1");
					}

					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long guildID = buf.ReadVarint64();
					string guildName = buf.ReadUnicodeString() ;
					// The new guild name is applied only if the guild is in the local cache.
					// Otherwise the packet changes nothing.
					Guild guild = GuildManager.Instance.Find_Guild(guildID);
					if (null != guild)
						guild.Name = guildName;
				}
				break;

			// 시야 갱신.
			case PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_UPDATE_HUD_BIN_VAR0");
					}
					// The HUD refresh carries no data.
					TSingleton<CSUIManagerUtils>.Instance.UpdateHUD();
				}
				break;

			// 자동 전투 응답 패킷.
			case PacketCommandID.PCCOMMAND_GC_AUTOBATTLE_VAR1:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The mode value is cast to the battle UI's auto-battle state. The button is
					// updated only if "g5_1" exists and the current troop is not the one checked
					// by IsCur10001Troop.
					long Mode = buf.ReadVarint64();

					UIManager2 uiManger = TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_1");
					
					if( uiManger != null && !TSingleton<TutorialInfo>.Instance.IsCur10001Troop() ) 
						((CSBattle_UIManager)uiManger).OnUpdateAutoButton((CSBattle_UIManager.AUTO_BATTLE_STATE)Mode) ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_DELETE_QUEST_BIN_VAR1:
				{
					CInputBuffer buf = new CInputBuffer( DataBuf, 0);
					// The quest index is removed from the local player's own nation.
					long qIndex = buf.ReadVarint64();
					myPlayerInfoManager.GetMyNation().DeleteQuestIng(qIndex);
				}
				break;

			// 새로운 개인 퀘스트를 획득.
			case PacketCommandID.PCCOMMAND_GC_GAINED_QUEST_BIN_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_GAINED_QUEST_BIN_VAR1");
					}
					CInputBuffer buf = new CInputBuffer( DataBuf, 0);
					long QuestIdx = buf.ReadVarint64();

					// For quest indices of 20000 or more, the loading view is ended after a 1.0
					// second delay instead of immediately.
					if( QuestIdx >= 20000 )
					{
						LeanTween.delayedCall(1.0f, () =>
						{
							TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
						});
					}

					// The mission UI is refreshed for every gained quest. The reward UI in "g10_1"
					// is refreshed only while that window is active.
					TSingleton<CSUIManagerUtils>.Instance.UpdateMissionUI(QuestIdx);

					// 일단 게임 진행.
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g10_1"))
					{
						CSG10_1 g10_1 = (CSG10_1)	 TSingleton<UIPrefabManager>.Instance.GetUIManager("g10_1");
						if (null != g10_1)
							g10_1.UpdateMissionRewardUI();
					}
				}
				break;

			// 니케 리스트 초기화
			case PacketCommandID.PCCOMMAND_GC_NIKESHOPLIST_INIT_BIN_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
					    Debug.Log("PCCOMMAND_GC_NIKESHOPLIST_INIT_BIN_VAR0");
				    }

				    // Initialising the shop list clears the nation's shop data before the list and
				    // open packets refill it.
				    Instance.GetPlayerNation().InitNikeShop();
				}
				break;

			// 니케 리스트 열기 
			case PacketCommandID.PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
                        Debug.Log("PCCOMMAND_GC_OPEN_NIKESHOPLIST_BIN_VAR0");
                    }

                    // The shop window is opened if it does not exist yet. The item grid and both
                    // buttons are then refreshed either way.
                    if ( !TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_1") )
                    {
						TSingleton<UIPrefabManager>.Instance.UIOpen("g9_1", true);
                    }

					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g9_1", "g9_1_2_1_ItemList", 0);
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g9_1_3_1_Btn");
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g9_1_3_2_Btn");

					if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_1"))
                    {
                        CSG9_1 g9_1M = (CSG9_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g9_1");
						// A positive open-slot count is reported once by appending the count to
						// the event name, then set back to 0. For example, a count of 3 sends
						// "act_market_slotopen3", and a second open packet sends nothing.
						if (g9_1M.OpenSlotCount > 0)
						{
							TSingleton<SGIgawManager>.Instance.Retention("act_market_slotopen" + g9_1M.OpenSlotCount);
							g9_1M.OpenSlotCount = 0;
						}

						// Input is unblocked only when the shop window exists after the refresh.
						TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
					}
				}
				break;

			// 룩케이 시장 (우리는 정령 시장) 초기화.
			case PacketCommandID.PCCOMMAND_GC_LUCYBUYPACKAGE_INIT_BIN_VAR0:
                {
                    // The spirit shop's init, open and refresh packets carry no payload. Each one
                    // only calls its handler.
                    TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopInit();
                }
				break;

			// 룩케이 시장 (우리는 정령 시장) 창 열기.
			case PacketCommandID.PCCOMMAND_GC_OPEN_LUCYBUYPACKAGE_BIN_VAR0:
                {
                    TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopOpen();
                }
				break;

			case PacketCommandID.PCCOMMAND_GC_LUCYBUYPACKAGE_UPDATE_COMPLETE_BIN_VAR0:
                {
                    TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopRefresh();
                }
				break;

			// 룩케이 시장 자원을 구입 성공.
			case PacketCommandID.PCCOMMAND_GC_LUCY_BUY_SUCCESS_BIN_VAR1:
				{
				    CInputBuffer buf = new CInputBuffer( DataBuf, 0);
                    // A successful purchase returns one result value for the spirit shop handler.
                    long l_Result = buf.ReadVarint64();
                    TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopBuySuccess(l_Result);
                }
				break;

			// 룩케이 시장 자원을 구입 실패. (늑발이 부족 등등)
			case PacketCommandID.PCCOMMAND_GC_LUCY_BUY_FAIL_BIN_VAR1:
				{
					CInputBuffer buf = new CInputBuffer( DataBuf, 0);
                    // A failed purchase also carries one value, passed unchanged to the fail
                    // handler.
                    long l_Result = buf.ReadVarint64();
                    TSingleton<CSGamePacket>.Instance.OnRcv_SpiritShopBuyFail(l_Result);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_LUCY_USE_RESULT_BIN_VAR2:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer( DataBuf, offset);

					// The commander UID comes first and the current currency amount second.
					long CommanderUID = buf.ReadVarint64();
					long l_CurLupi = buf.ReadVarint64();

                    TSingleton<CSGamePacket>.Instance.OnRcv_SpiritUseResult(CommanderUID, l_CurLupi);
				}
				break;

			// 룩케이 시장의 자원 물품이 전부 리프레시 됨.
			case PacketCommandID.PCCOMMAND_GC_LUCYBUYPACKAGE_REFRESH_BIN_VAR0:
				{
                    // After the full refresh is handled, alarms are updated so the discount
                    // refresh shows up.
                    TSingleton<CSGamePacket>.Instance.OnRcv_SpiritRefreshed();

                    TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms() ; // 정령 할인 리프레쉬 알람.
                }
				break;

				//길드 전장 (코르푸 요새). 코르푸 요새 정보 받기.
			case PacketCommandID.PCCOMMAND_GC_CORPSFORT_INFO_INIT_BIN_VAR0:
				// The fort's init and open packets have no payload. They map to the connector's
				// temple methods.
				CSGameConnector.Instance.OnReceive_LucyTemple_Init();
				break;

			// 코르푸 요새.
			case PacketCommandID.PCCOMMAND_GC_CORPSFORT_OPEN_BIN_VAR0:
				CSGameConnector.Instance.OnReceive_LucyTemple_OpenUI();
				break;

			//길드 전장 (코르푸 요새). 코르푸 요새 진행 사항.
			case PacketCommandID.PCCOMMAND_GC_CORPSFORT_PROCESS_BIN_VAR1:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// The progress value is passed straight to the connector's launch method.
					long progerssValue = buf.ReadVarint64();
					CSGameConnector.Instance.OnReceive_LucyTemple_Launch(progerssValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CORPSFORT_REWARD_COMPLETE_BIN_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_LUCKYTEMPLE_REWARD_COMPLETE_BIN_VAR0");
					}
					// Reward completion has no payload and calls the connector's success method.
					CSGameConnector.Instance.OnReceive_LucyTemple_Sucess() ;
				}
				break;

			//길드 전장 (코르푸 요새). 코르푸 요새 실패.
			case PacketCommandID.PCCOMMAND_GC_CORPSFORT_FAIL_BIN_VAR1:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					// A failure carries one code, passed unchanged to the connector.
					long failCode = buf.ReadVarint64();
					CSGameConnector.Instance.OnReceive_LucyTemple_Fail( failCode ) ;
				}
				break;

			case PacketCommandID.PCOMMAND_GC_REWARD_MI_VAR : 
			{
				int offsetReward = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, offsetReward);
				
				//보상 항목 전체는 이런 순서로 대두과리부터 온다.
				RewardGetRoot rewardGetRoot = (RewardGetRoot)buf.ReadVarint64();
				long rewardCount = buf.ReadVarint64();	//전체 보상넣는 발수
				long currentMissionID = buf.ReadVarint64();
				long result = buf.ReadVarint64();

				long insertCount = 0;
				// A result of 1 bundles every triple into one reward window entry. Any other
				// result shows each triple as its own gain text. In both branches every triple is
				// read, so the reader stays in step with the packet.
				if (result == 1)
				{
					//Struct 어태시키고.
					QuestDialogManager.RewardListInfo offerInfo = new QuestDialogManager.RewardListInfo();
					offerInfo.SetTitleInfo(rewardGetRoot, currentMissionID);
                    
					while (insertCount < rewardCount)
					{
						RewardInfo addOfferItem = new RewardInfo();
						addOfferItem.m_type = buf.ReadVarint64();
						addOfferItem.m_ID = buf.ReadVarint64();
						addOfferItem.m_amount = buf.ReadVarint64();
						// The counter is raised before AddRewardInfo, so entries are keyed from 1.
						// For example, a count of 2 adds keys 1 and 2. A count of 0 or less adds
						// nothing but still queues an empty window.
						insertCount++;
						if ( CSUtils.IsDebug() )
						{
							Debug.Log("type, id, amount : " + addOfferItem.m_type + " "+ addOfferItem.m_ID + " "+ addOfferItem.m_amount);
						}
						offerInfo.AddRewardInfo(insertCount, addOfferItem);
					}
        
					// A fresh key from GetNewRewardIncre links the stored reward list to the
					// queued window message. The queue is then checked so the window can be shown.
					long uniqueIncreKey = this.GetNewRewardIncre();
					TSingleton<QuestDialogManager>.Instance.AddRewardListInfo(offerInfo, uniqueIncreKey);
					TSingleton<QuestDialogManager>.Instance.EnqueMsg( QuestDialogManager.Const_RewardWindow_MSGID, 0, 0 ,0 ,  uniqueIncreKey);
					TSingleton<QuestDialogManager>.Instance.CheckQuestDialogSystemQueue();
				}
				else
				{
					while (insertCount < rewardCount)
					{
						long addOfferItemType = buf.ReadVarint64();
						long addOfferItemID = buf.ReadVarint64();
						long addOfferItemAmount = buf.ReadVarint64();
						insertCount++;
						// Each entry is shown as soon as it is read, so a count of 3 raises three
						// gain messages in packet order.
						MsgSystem2.Instance.ShowGainTextBoxMsg(addOfferItemType, addOfferItemID, addOfferItemAmount);
						if ( CSUtils.IsDebug() )
						{
							Debug.Log("type, id, amount : " + addOfferItemType + " "+ addOfferItemID + " "+ addOfferItemAmount);
						}
					}
				}
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_BUY_SUCCESS_NIKESHOP_BIN_VAR1 :
			{
				// Loading views and windows are reset before the grid and buttons refresh, and
				// before the purchased UID is read.
				ResetNikeshopLoadingAndWindows() ;

				TSingleton<UIPrefabManager>.Instance.UpdateGrid("g9_1", "g9_1_2_1_ItemList", 0);
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g9_1_3_1_Btn");
				TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g9_1_3_2_Btn");

				CInputBuffer buf = new CInputBuffer( DataBuf, 0) ;
				long uid = buf.ReadVarint64() ;
				if ( CSUtils.IsDebug() )
				Debug.LogWarning( "<color=aqua> PCCOMMAND_GC_BUY_SUCCESS_NIKESHOP_BIN_VAR1. " + uid + " </color>" );
				// The item is looked up by UID. Only silver and Lupi payments record an event, and
				// other payment types or a missing item record none.
				CSNikeShopItem nikeItem = Instance.GetPlayerNation().GetNikeShopItem(uid) ;
				if(null != nikeItem) // null 체크를 해주지 않으면 아주 심각한 문제가 생길 수 있음.
				{
					MoneyType BuyType = nikeItem.GetProductPayMentType();
					if (BuyType == MoneyType.MT_Silver)
					{
						TSingleton<SGIgawManager>.Instance.Retention("act_market_silverbuy");
					}
					else if (BuyType == MoneyType.MT_Lupi)
					{
						TSingleton<SGIgawManager>.Instance.Retention("act_market_goldbuy");
					}
				}

			}
			break ;

			case PacketCommandID.PCCOMMAND_GC_BUY_FAIL_NIKESHOP_BIN_VAR1 :
			{
				// A failed purchase resets the same loading state as success, but refreshes no
				// grid and sends no events.
				ResetNikeshopLoadingAndWindows() ;

				CInputBuffer buf = new CInputBuffer(DataBuf, 0);
				long uid = buf.ReadVarint64() ;
				if ( CSUtils.IsDebug() )
				Debug.LogWarning( "<color=aqua> PCCOMMAND_GC_BUY_FAIL_NIKESHOP_BIN_VAR1. " + uid + " </color>" );
			}
			break ;

			case PacketCommandID.PCCOMMAND_GC_EQUIPITEM_CHANGECHAMPION_BIN_PAR1 :
			{
				int offset = 0;

				CInputBuffer buf = new CInputBuffer(DataBuf, offset);

				// This commander UID is handled by the leader-change handler.
				long lCmdUID = buf.ReadVarint64();

                TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CHANGED_LEADER_CMD_BIN_VAR1(lCmdUID);
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_EQUIPITEM_INVESTIGATORBYPOS_BIN_VAR3 :
			{
				int offset = 0;

				CInputBuffer buf = new CInputBuffer(DataBuf, offset);

				// The position is read before the commander UID, and both go to the lock handler.
				long l_Pos = buf.ReadVarint64();
				long cmdUID = buf.ReadVarint64();
                TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_LOCKED_CMD_BIN_VAR2(l_Pos, cmdUID);
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_UPDATE_NIKESHOPLIST_BIN_VAR0 :
			{
				if ( CSUtils.IsDebug() )
				{
					Debug.Log("PCCOMMAND_GC_NIKESHOPLIST_UPDATE_COMPLETE_BIN_VAR0");
				}

                // The grid and both buttons are refreshed even if the window is closed. The
                // refresh event is chosen from the window's RefreshType and then cleared to None,
                // so one refresh is counted once.
                TSingleton<UIPrefabManager>.Instance.UpdateGrid("g9_1", "g9_1_2_1_ItemList", 0);
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g9_1_3_1_Btn");
                TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g9_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g9_1_3_2_Btn");

                if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g9_1"))
                {
                    CSG9_1 g9_1M = (CSG9_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g9_1");
					if (g9_1M.RefreshType == CSG9_1.REFRESH_TYPE.Price)
					{
						TSingleton<SGIgawManager>.Instance.Retention("act_market_renewprice");
					}
					else if (g9_1M.RefreshType == CSG9_1.REFRESH_TYPE.List)
					{
						TSingleton<SGIgawManager>.Instance.Retention("act_market_renewlist");
					}

					g9_1M.RefreshType = CSG9_1.REFRESH_TYPE.None;

					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				}
			}
			break ;

			// 프론티어 아이템 팔기가 끝났음. 선택된 슬롯에 체크 표시.
			case PacketCommandID.PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The sold count and the remaining slot count are read in that order.
					long sellCount = buf.ReadVarint64();			// 팔린 갯수.
					long reFillSlotElementCount = buf.ReadVarint64();	// 나머지 슬롯수.

                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SELL_COMPLETED_BIN_VAR2(sellCount, reFillSlotElementCount);
				}
				break;

			// 우편함 리스트 요청.
			case PacketCommandID.PCCOMMAND_GC_ACKLOAD_MAIL_BIN_VAR:
				if ( CSUtils.IsDebug() )
				{
					Debug.Log("PCCOMMAND_GC_ACKLOAD_MAIL_BIN_VAR");
				}
				// Mail info is passed with the length first. Alarms are updated afterwards so new
				// mail counts are current.
				CSMailManager.Instance.OnArrivedMailBasicInfo2( dataLength , DataBuf) ;

				TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms() ; // 우편함 새 메일 리스트 왔을때
				break ; 

			// 우편함에 있는 첨부 아이템 획득.
			case PacketCommandID.PCCOMMAND_GC_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR4:
			{
				if ( CSUtils.IsDebug() )
				{
					Debug.Log("PCCOMMAND_GC_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR4");
				}
				CInputBuffer buf = new CInputBuffer( DataBuf, 0);
				// Four fields are read, but only the mail index is used. The mail is deleted with
				// it and the list is then refreshed.
				long lIndex = buf.ReadVarint64();
				long lresult = buf.ReadVarint64();
				long ActionID = buf.ReadVarint64();
				long RewardType = buf.ReadVarint64();

				CSGameConnector.Instance.RequestDeleteMail(lIndex);
				TSingleton<CSUIManagerUtils>.Instance.RefreshList();
			}
			break;

			case PacketCommandID.PCCOMMAND_GE_ACK_REQUEST_MOVE_ATTATCHED_DATA_BIN_VAR2:
			{
				int offset = 0;
				CInputBuffer buf = new CInputBuffer(DataBuf, offset);
				// Only the result is read from this variant, and no further action follows.
				long lResult = buf.ReadVarint64();
			}
			break;

			// 전투 로직.
			// 영웅 태그 이미지 그려달라는 신호. 영웅 정보를 바인딩.
			case PacketCommandID.PCOMMAND_GC_DRAW_IMAGE_OF_TOPOBJECT_BIN_VAR3:
			{
				int offset = 0;

				CInputBuffer buf = new CInputBuffer( DataBuf, offset);

				// The top-object draw data is commander, time and texture ID. The battle
				// controller gets it first, then the battle manager's sprite method.
				long TargetCMD = buf.ReadVarint64();
                long Time = buf.ReadVarint64() ;
				long ObjectTextureID = buf.ReadVarint64();
				CSBattleObjectMgr.Instance.GetBattleController().OnDrawTopObject( TargetCMD , Time , ObjectTextureID ) ;
				CSBattleObjectMgr.Instance.OnDrawTopObjectSprite( TargetCMD , Time , ObjectTextureID );
			}
			break ;

			case PacketCommandID.PCOMMAND_GC_BATTLE_CMDSKILL_VAR2:
			{
				int offset = 0;

				CInputBuffer buf = new CInputBuffer( DataBuf, offset);

				// The commander comes first and the skill second.
				long ProducedCMD = buf.ReadVarint64();
				long SkillID = buf.ReadVarint64();

				CSBattleObjectMgr.Instance.OnSelectTargetAndSkillPar2( ProducedCMD , SkillID );
			}
			break ;

			// 클라에서 타겟 데이터리를 삭제해야 하는 경우.
			case PacketCommandID.PCOMMAND_GC_DESTROYED_BATTLE_OBJECT_BIN_VAR3:
			{
				int offset = 0;

				CInputBuffer buf = new CInputBuffer( DataBuf, offset);

				// A destroyed object uses the same commander, time and texture ID layout as the
				// top-object draw.
				long ProducedCMD = buf.ReadVarint64();
				long Time = buf.ReadVarint64();
				long ObjectTextureID = buf.ReadVarint64() ;
				CSBattleObjectMgr.Instance.OnDeleteBattleObjectFromServer( ProducedCMD , Time , ObjectTextureID);
			}
			break ;

            case PacketCommandID.PCCOMMAND_GC_UPDATEHP_ALLCMD_VAR2:
                {
                    int offset = 0;
                    CInputBuffer buf = new CInputBuffer(DataBuf, offset);

                    long time = buf.ReadVarint64();
                    long CmdID = buf.ReadVarint64();
                    long CurrentHp = buf.ReadVarint64();
                    long MaxHP = buf.ReadVarint64();

                    // The time field is divided by 1000.0f before use. For example, 2500 becomes
                    // 2.5f.
                    float fCurrentTime = time / 1000.0f;

                    // This call takes the current and maximum HP, and updates every commander
                    // except the given one.
                    CSBattleUIUpdator.Instance.UpdateAllCMD_HPExceptCMD(fCurrentTime, CmdID, CurrentHp, MaxHP);
                    
                    if ( CSUtils.IsDebug() )
					{
                        Debug.Log("PCOMMANDID_GC_UPDATEHP_ALLCMD_VAR2" + CmdID);
					}
				}
				break;

            case PacketCommandID.PCCOMMAND_GC_UPDATEHP_CMD_VAR2:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer( DataBuf, offset);

					long time = buf.ReadVarint64();
					long CmdID = buf.ReadVarint64();
					long CurrentHp = buf.ReadVarint64();
					long MaxHP = buf.ReadVarint64();

					float fCurrentTime = time / 1000.0f;

					// The layout is the same four fields as the all-commander case, but only time,
					// commander and current HP are passed on.
					CSBattleUIUpdator.Instance.UpdateHP( fCurrentTime, CmdID, CurrentHp );

					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCOMMANDID_GC_UPDATEHP_CMD_VAR2" + CmdID);
					}
				}
				break;

            case PacketCommandID.PCCOMMAND_GC_UPDATEAP_CMD_VAR2:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer( DataBuf, offset);

					long time = buf.ReadVarint64();
					long CmdID = buf.ReadVarint64();
					
					// The AP update holds just time and commander, and uses the same time scaling.
					float fCurrentTime = time / 1000.0f;

					CSBattleUIUpdator.Instance.UpdateCMD_AP( fCurrentTime, CmdID );

					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCOMMANDID_GC_UPDATEHP_CMD_VAR2" + CmdID);
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_BATTLE_END_VAR1:
				{
					int offset = 0;
					
					CInputBuffer buf = new CInputBuffer( DataBuf, offset);
					
					long l_battleResult = (long)buf.ReadVarint64();

					// The battle-started flag is cleared before the end handler runs, so later
					// server-action updates are only stored and not applied.
					CSBattleObjectMgr.Instance.IsBattleStarted = false;
					CSBattleObjectMgr.Instance.OnBattleEndFromServer( l_battleResult );

                    if ( CSUtils.IsDebug() )
                    {
                        Debug.LogError("PCCOMMAND_GC_BATTLE_END_VAR1");
                    }

                    // A result of 1 counts as a win. Every other value, including 0, is reported
                    // as a defeat.
                    if (l_battleResult == 1)
                        TSingleton<SGGoogleManager>.Instance.AchivementEventOccur( AchievementEventName.playerWin , 1 );
                    else
                        TSingleton<SGGoogleManager>.Instance.AchivementEventOccur( AchievementEventName.playerDefeat , 1 );

                }
                break;

			case PacketCommandID.PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1:
				{
					int offset = 0 ;
					CInputBuffer buf = new CInputBuffer( DataBuf, offset) ;
					long l_SceneType = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_CHANGE_SCENE_BIN_VAR1 "+l_SceneType);
					}

					// Scene type 1 goes to the city lobby, 2 to TEMP, 3 to the guild world and 4
					// to the jewel nation. Any other value leaves the scene unchanged.
					if (l_SceneType == 1)
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
					else if (l_SceneType == 2)
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
					else if (l_SceneType == 3)
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDWORLD);
					else if (l_SceneType == 4)
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.JEWELNATION);
				}
				break;
				
			// 기본 상품 리스트 요청 결과.
			case PacketCommandID.PacketCommandID_PCCOMMAND_GC_ACK_TRADE_ITEM_LIST_BIN :
			{
				if ( CSUtils.IsDebug() ) Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_ITEM_LIST_BIN");
				
				int offset = 0 ;
				CInputBuffer buf = new CInputBuffer(DataBuf, offset) ;
				// Both the item count and the total page count are read, but only the total page
				// count is given to "g17_1".
				long count = buf.ReadVarint64();
				long totalPage = buf.ReadVarint64();
				
				if ( CSUtils.IsDebug() ) 
				Debug.Log("count: " + count + "  totalPage: " + totalPage);
				
				// The request flag is cleared even when the window is closed, so another trade
				// request can be sent.
				LanvoTra.PlayerData.TradeManager.Instance.IsTradeSendRequest = false ;
				bool bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g17_1");
				if( bActiveUI )
				{
					CSG17_1 g17_1 = (CSG17_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g17_1");
					g17_1.TotalPage = totalPage;
					g17_1.ReceiveList();
					
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_1", "g17_1_2_4_0_1_ItemList", 0);
					
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g17_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g17_1_2_4_0_2_5_PageLabel");
				}
			}
			break ;
			
			// 지휘관 리스트 요청 결과.
			case PacketCommandID.PacketCommandID_PCCOMMAND_GC_ACK_TRADE_COMMANDER_LIST_BIN :
			{
				if ( CSUtils.IsDebug() ) Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_COMMANDER_LIST_BIN");
				
				int offset = 0 ;
				CInputBuffer buf = new CInputBuffer(DataBuf, offset) ;
				// The commander list packet reads its count and page count but triggers no further
				// action.
				long count = buf.ReadVarint64();
				long totalPage = buf.ReadVarint64();
			}
			break ;
			
			// 내 판매 리스트.
			case PacketCommandID.PacketCommandID_PCCOMMAND_GC_ACK_TRADE_MYLIST :
			{
				if ( CSUtils.IsDebug() ) Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_TRADE_MYLIST");
				
				int offset = 0 ;
				CInputBuffer buf = new CInputBuffer(DataBuf, offset) ;
				long count = buf.ReadVarint64();
				long totalPage = buf.ReadVarint64();
				
				if ( CSUtils.IsDebug() ) 
				Debug.Log(count + ", " + totalPage);
				
				LanvoTra.PlayerData.TradeManager.Instance.IsTradeSendRequest = false ;
				bool bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g17_1");
				if( bActiveUI )
				{
					CSG17_1 g17_1 = (CSG17_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g17_1");
					// My-list data sets both the count and the page count. The loading view is
					// ended even if "g17_1" is not open.
					g17_1.RegistCount = count;
					g17_1.RegistTotalPage = totalPage;
					g17_1.ReceiveList();
					TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_1", "g17_1_2_4_1_1_ItemList", 0);
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g17_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g17_1_2_2_1_1_Value");
					TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g17_1", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g17_1_2_4_1_2_4_PageLabel");
				}
				
				TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
			}
			break ;
			
			// 커맨드 리스팅 요청 결과 및 취소 후.
			case PacketCommandID.PacketCommandID_PCCOMMAND_GC_TRADE_COMMAND_PAR3 :
			{
				int offset = 0 ;
				CInputBuffer buf = new CInputBuffer(DataBuf, offset) ;
				// The five fields are trade ID, command type, result, price and slot number. Only
				// the result changes what happens next.
				long tradeId = buf.ReadVarint64() ;
				long commandType = buf.ReadVarint64() ;
				long commandResult = buf.ReadVarint64() ;
				long Price = buf.ReadVarint64();
				long slotNo = buf.ReadVarint64();
				
				if( CSUtils.IsDebug() ) Debug.Log("PacketCommandID.PCCOMMAND_GC_TRADE_COMMAND_PAR3: tradeId = "+tradeId + " commandType = "+commandType + " commandResult = "+commandResult);
				
				LanvoTra.PlayerData.TradeManager.Instance.IsTradeSendRequest = false ;
				bool bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g17_1");
				if( bActiveUI )
				{
					CSG17_1 g17_1 = (CSG17_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g17_1");
					g17_1.UpdateList();
				}
				bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g17_3");
				if( bActiveUI )
				{
					// The left pane and grid of "g17_3" are reset only when the result is 0 and
					// that window exists.
					if( commandResult == 0 )
					{
						CSG17_3 g17_3 = (CSG17_3)TSingleton<UIPrefabManager>.Instance.GetUIManager("g17_3");
						g17_3.InitLeftUI();
						TSingleton<UIPrefabManager>.Instance.UpdateGrid("g17_3", "g17_3_1_3_1_0_Grid", 0);
					}
				}
			}
			break ;

			case PacketCommandID.PCCOMMAND_GC_ACK_ADD_TARVERNSLOT:
				{
                    // Adding a tavern slot and refreshing the tavern have no payload. A recruit
                    // success carries the recruit count.
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_ADD_TARVERNSLOT();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					long recruitCount = buf.ReadVarint64();

					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SUCCESS_RECRUIT_CMD_PAR1( recruitCount ) ;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_REFRESH_TARVERN:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_REFRESH_TARVERN() ;

				}
				break;

			case PacketCommandID.PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1:
				{

					int offset = 0;

					CInputBuffer buf = new CInputBuffer(DataBuf, offset);

					// The one value read is the return count for the compete handler.
					long returnCount = buf.ReadVarint64();

					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_GET_COMPETE_COMPLETE_BIN_VAR1( returnCount );

				}
				break;
			// 방어대형 완료. 
		case PacketCommandID.PCCOMMAND_GC_DEFENCIVESQUAD_ENTERED_BIN_VAR4:
            {
                // The defensive-squad data is passed whole, with the length first.
                DungeonManager.Instance.OnArrivedTransformInfo( dataLength, DataBuf);
            }
            break;

/////////////////////////////////// 전술 ///////////////////////////////////
            case PacketCommandID.PCOMMAND_GC_TACTICSSKILL_ACTION_VAR5:
				{
                    CInputBuffer buf = new CInputBuffer( DataBuf , 0 ) ;
            
                    // The four fields are, in order, target UID, standing time, attack speed and
                    // playing time. They are stored together in the ORD info.
                    long lTargetUID = buf.ReadVarint64() ;
                    long lStandingTime = buf.ReadVarint64() ;
                    long lAttackSpeed = buf.ReadVarint64() ;    // attack speed
                    long lPlayingTime = buf.ReadVarint64() ;    // current playing time

                    CSBattleObjectMgr.Instance.m_ORDInfo.SetValue(lTargetUID, lStandingTime, lAttackSpeed, lPlayingTime);
				}
                break;

			case PacketCommandID.PCCOMMAND_GC_ACK_GUILD_CONTRIBUTION_BIN_VAR0:
				{
					// After a guild contribution, the two "g1_17" sections are refreshed only when
					// that window exists.
					bool bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17");
					if( bActiveUI )
					{
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17_2_0_6_ResourceList");
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17_2_2_0_Contribution");
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_ATTENDANCE_BIN_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_ACK_ATTENDANCE_BIN_VAR0");
					}
					// An attendance reply refreshes the "g1_16" sections when that window exists.
					// The attendance event is recorded either way.
					bool bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_16");
					if( bActiveUI )
					{
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16_0_5_ResourceList");
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16_0_6_AttendBtn");
					}
					TSingleton<SGIgawManager>.Instance.Retention("act_corps_check");
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_FREEWARINFO_BIN:
				{
					// The free-war list and details are forwarded whole. The answer and ranking
					// start/end packets below have no payload.
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_FREEWARINFO_BIN(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_FREEWAR_DETAILINFO_BIN(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_FREEWARINFO_PAR0:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_FREEWARINFO_PAR0();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_FREEWARDETAILINFO_PAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_FREEWARDETAILINFO_PAR1(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lResult = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_APPLYING_FREEWAR_VAR1(lResult);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_FREEWAR_ONBOARD_BIN_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_START_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_VAR(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SHAREFREEWAR_RANKING_END_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_UPGRADED_GUILDLV_BIN_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The new guild level is read, but each window is only sent a refresh message.
					// Every window that exists is updated.
					long lGuildLevel = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_UPGRADED_GUILDLV_BIN_VAR1");
					}
					bool bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_21");
					if( bActiveUI )
					{
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_21", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_21");
					}
					bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_17");
					if( bActiveUI )
					{
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17_2_0_Top");
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_17", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_17_3_ManageWindow");
					}
					bActiveUI = TSingleton<UIPrefabManager>.Instance.IsUIManger("g1_16");
					if( bActiveUI )
					{
						TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g1_16", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g1_16");
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_DELETED_GUILDSKILL_BIN_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The removed guild skill is deleted from the local player's guild, if it is
					// cached. The skill-up event is recorded either way.
					long lSkillID = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_DELETED_GUILDSKILL_BIN_VAR1   : " + lSkillID);
					}
					long lGuildID = GuildManager.Instance.GetMyGuildID();
					Guild guild = GuildManager.Instance.Find_Guild(lGuildID);
					if (null != guild)
						guild.DeleteBuilding(lSkillID);
					TSingleton<SGIgawManager>.Instance.Retention("act_corps_skillup");
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_GCM_OPTION_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The option is read as a 32-bit value and stored as is on the Google manager.
					int isGCM = buf.ReadVarint32();
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("isGCM : " + isGCM);
					}
					TSingleton<SGGoogleManager>.Instance.IsGCM = isGCM;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The gained mission ID is passed on unchanged.
					long lMissionID = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_GAIN_SMISSION_BIN_VAR1(lMissionID);
				}
				break;

			case PacketCommandID.PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0");
					}
					// The board's get and write answers have no payload. The board entries are
					// forwarded whole with the buffer first.
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_ACK_GET_GUILDBOARD_BIN_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0");
					}
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_ACK_WRITE_GUILDBOARD_BIN_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_GUILDBOARD_BIN_VAR1_L(DataBuf, dataLength);
				}
				break;

			case PacketCommandID.PCCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The deleted board ID is read and passed to the delete handler.
					long lBoardID = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMANDID_GC_ACK_DELETE_GUILDBOARD_BIN_VAR1(lBoardID);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_OPEN_G30_4_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					// The window is opened with UIOpen and then initialised with the value read.
					// The same pattern follows for "g30_5", and closing it needs no data.
					CSG30_4 g30_4 = (CSG30_4)TSingleton<UIPrefabManager>.Instance.UIOpen("g30_4", true, false);
					g30_4.InitUI(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_OPEN_G30_5_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					CSG30_5 g30_5 = (CSG30_5)TSingleton<UIPrefabManager>.Instance.UIOpen("g30_5", true, false);
					g30_5.InitUI(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CLOSE_G30_5_VAR0:
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("g30_5");
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_FORCE_LEAVE_BATTLE_VAR0:
				{
					// The loading view starts even outside battle. The scene changes to TEMP only
					// when the current scene is BATTLE.
					TSingleton<CSLoadingEffect>.Instance.LoadingViewStart(CSLoadingEffect.LoadingViewType.RandomImg);
					if (TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.BATTLE)
					{
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.TEMP);
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// Two values are read and passed to the buy handler in the same order.
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_BUYITEM_BIN_VAR2(lValue1, lValue2);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CASH_PURCHASE_START_ACK_BIN_VAR3:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// Purchase-start and consume-start share a layout: a 64-bit result, then two
					// ASCII strings.
					long lResult = buf.ReadVarint64();
					string strValue1 = buf.ReadAsciiString();
					string strValue2 = buf.ReadAsciiString();
					TSingleton<SGBillingManager>.Instance.OnReceivePurchaseStart(lResult, strValue1, strValue2);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CASH_CONSUME_START_ACK_BIN_VAR3:
				{
					// A log request is sent before the consume packet is parsed.
					TSingleton<CSGamePacket>.Instance.OnRequest_Log("PCCOMMAND_GC_CASH_CONSUME_START_ACK_BIN_VAR3", 30000L);
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lResult = buf.ReadVarint64();
					string strValue1 = buf.ReadAsciiString();
					string strValue2 = buf.ReadAsciiString();
					TSingleton<SGBillingManager>.Instance.OnReceiveConsumeStart(lResult, strValue1, strValue2);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CASH_RECHARGE_ACK_BIN_VAR3:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_CASH_RECHARGE_ACK_BIN_VAR3");
					}
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// Recharge reverses the order, with the two ASCII strings first and the result
					// last. The handler's argument order matches.
					string strValue1 = buf.ReadAsciiString();
					string strValue2 = buf.ReadAsciiString();
					long lResult = buf.ReadVarint64();
					TSingleton<SGBillingManager>.Instance.OnReceiveRechargeComplete(strValue1, strValue2, lResult);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR:
				{
					// The item summon result is forwarded whole.
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_ITEMSUMMON_BIN_VAR(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The coupon error code is only logged in debug builds. The coupon window's
					// button is enabled again whatever the code.
					long lErrorCode = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_ACK_USE_COUPON_BIN_VAR1 ErrorCode" + lErrorCode);
					}
					if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g29_8"))
					{
						CSG29_8 g29_8 = (CSG29_8)TSingleton<UIPrefabManager>.Instance.GetUIManager("g29_8");
						g29_8.SetButtonActive(true);
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ERROR_MESSAGE_PAR3:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					string strError = buf.ReadAsciiString();
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					CSMessageWindow_Type_1 popup = (CSMessageWindow_Type_1)TSingleton<UIPrefabManager>.Instance.UIOpen("Internal/UI/2D/9999_1_popup", true, false);
					popup.SetTitle("Error");
					// The popup text is the ASCII error followed by both values in brackets. For
					// example, "X" with 3 and 7 becomes "X(3, 7)".
					popup.SetText(strError + "(" + lValue1 + ", " + lValue2 + ")");
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CMD_RESULT_VAR4:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lResult = buf.ReadVarint64();
					long lCommanderUID = buf.ReadVarint64();
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					// Of the four fields only the commander UID is used. The commander screen is
					// refreshed 2.0 seconds later through OnDelayedCommanderResult.
					LeanTween.delayedCall(2.0f, () => OnDelayedCommanderResult(lCommanderUID));
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_NOTIFY_ALARM_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The value is read, but every alarm notification triggers the same full alarm
					// update.
					long lValue = buf.ReadVarint64();
					TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SILVER_FULL_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_SILVER_FULL_VAR0");
					}
					// The silver-full flag is set before alarms update, so the alarm check sees
					// it.
					Instance.IsFullSilver = true;
					TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_NIKESHOP_REFRESHED_VAR0:
				{
					// The shop-refreshed flag is set before the alarm update for the same reason.
					Instance.IsRefreshedNike = true;
					TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_OPEN_G2_14_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The Unicode text is given to "g2_14" only if UIOpen returned a manager.
					string strText = buf.ReadUnicodeString();
					UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.UIOpen("g2_14", true, false);
					if (uiManager != null)
						((CSG2_14)uiManager).OnOpenUI(strText);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SLEEPOVER_DISCONNECT_VAR0:
				{
					// This sets only a flag; the disconnect handling reads it elsewhere in the
					// class.
					IsSleepOverDisconnect = true;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_BLOCK_SKILL_VAR2:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("연속공격 차단 결과 패킷.");
					}
					// Two values are read, but the effect is just setting the block-skill flag on
					// the battle manager.
					CSBattleObjectMgr.Instance.IsBlockSkill = true;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_EMOTION_PAR2:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_ACK_EMOTION_PAR2 " + lValue1 + " " + lValue2);
					}
					CSG5_6 g5_6 = null;
					// An existing "g5_6" is reused, or the window is opened, before the emotion
					// update.
					if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g5_6"))
						g5_6 = (CSG5_6)TSingleton<UIPrefabManager>.Instance.GetUIManager("g5_6");
					else
						g5_6 = (CSG5_6)TSingleton<UIPrefabManager>.Instance.UIOpen("g5_6", true, false);
					g5_6.UpdateEmotion(lValue1, lValue2);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_ACK_GETALLMAIL_COMPLETE_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CANCEL_DUEL_VAR1:
				{
					Debug.LogError("PCCOMMAND_GC_CANCEL_DUEL_VAR1");
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lAID = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.LogError("신청자가 신청을 취소함.");
					}
					// The cancel message is raised only if the "s1_6" window was open. The same
					// step closes that window.
					if (TSingleton<UIPrefabManager>.Instance.IsUIManger("s1_6"))
					{
						TSingleton<UIPrefabManager>.Instance.UIDelete("s1_6");
						MsgSystem2.Instance.OnMessage("SYS_PVP_CANCEL_NOTICE", 0L, 0L);
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_DENY_DUEL_VAR2:
				{
					Debug.LogError("PCCOMMAND_GC_DENY_DUEL_VAR2");
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lAID = buf.ReadVarint64();
					long lReason = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.LogError("상대방이 신청을 거부함.");
					}
					TSingleton<UIPrefabManager>.Instance.UIDelete("s1_8");
					// The decline closes "s1_8". If there is no current agit ID (0 or less),
					// "s1_3" is reopened for that player; otherwise "g1_35" is.
					if (GuildManager.Instance.CurAgitID <= 0L)
						TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_3", 0L, lAID, false);
					else
						TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_35", 0L, lAID, false);

					string strMsg = string.Empty;
					// Reason 1 and reason 2 each pick their own message key. The message also
					// receives the other player's AID.
					if (lReason == 1)
						strMsg = "SYS_PVP_NO_APLLY";
					else if (lReason == 2)
						strMsg = "SYS_PVP_OPTION_OFF";
					MsgSystem2.Instance.OnMessage(strMsg, 0L, lAID);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_USER_OUT_DUNGEON_VAR2:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_USER_OUT_DUNGEON_VAR2");
					}
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lObjectID = buf.ReadVarint64();
					long lAID = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.LogError("Dungeon Out : " + lObjectID + " " + lAID);
					}
					// Only the object ID is used to remove the troop from the dungeon.
					DungeonManager.Instance.DeleteTroopsObject(lObjectID);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ENTER_CASTLEAGIT_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lAgitID = buf.ReadVarint64();
					GuildManager.Instance.OnReceive_Enter_CastleAgit(lAgitID);

					// The synced server time decides the weekday suffix: "mon", "wed" and "sat"
					// for those three days, and an empty suffix on other days.
					DateTime curTime = TSingleton<CSTimeManager>.Instance.GetCurSyncTime();
					DayOfWeek dayOfWeek = curTime.DayOfWeek;
					string strDay = string.Empty;
					if (dayOfWeek == DayOfWeek.Monday)
						strDay = "mon";
					else if (dayOfWeek == DayOfWeek.Wednesday)
						strDay = "wed";
					else if (dayOfWeek == DayOfWeek.Saturday)
						strDay = "sat";

					// The last log is stored as DateTime ticks. The event is recorded when no log
					// exists or when at least one full day has passed since it, and the stored
					// time is renewed at the same moment.
					long lLastLog = PlayerPrefsInfo.Instance.GetGuildBattleLog();
					if (lLastLog > 0L)
					{
						DateTime lastTime = new DateTime(lLastLog);
						if ((curTime - lastTime).Days > 0)
						{
							PlayerPrefsInfo.Instance.SetGuildBattleLog();
							TSingleton<SGIgawManager>.Instance.Retention("act_seize_" + strDay);
						}
					}
					else
					{
						PlayerPrefsInfo.Instance.SetGuildBattleLog();
						TSingleton<SGIgawManager>.Instance.Retention("act_seize_" + strDay);
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_DIG_STARTED_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The dig start and give-up packets each carry one value, passed on unchanged.
					long lValue = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRecv_PCCOMMAND_GC_DIG_STARTED_VAR1(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_GIVEUPED_DIG_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRecv_PCCOMMAND_GC_GIVEUPED_DIG_VAR1(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The two values are passed to the silver list handler in packet order.
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRecv_PCCOMMAND_GC_SENDCOMPLETE_MYGUILD_SILVERLIST_VAR2(lValue1, lValue2);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0:
				{
					// Castle HUD and temp-info packets have no payload. The object-entered data is
					// forwarded whole.
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_UPDATE_HUD_CASTLE_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_DELETE_CASTLESWAR_TEMPINFO_VAR0();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1:
				{
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_CASTLESWAR_OBJECTENTERED_VAR1(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_LOADING_COMPLETE_VAR0:
				{
					// Loading completion unblocks input before ending the preloader.
					TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
					TSingleton<CSLoadingEffect>.Instance.PreLoaderEnd();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_FAMERANK_VAR:
				{
					// The fame rank data is parsed by the rank manager. The grid of "g20_1" is
					// then refreshed if that window exists.
					CSRankManager.Instance.OnArrivedFameRank(dataLength, DataBuf);
					CSG20_1 g20_1 = (CSG20_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g20_1");
					if (null != g20_1)
						g20_1.RefreshGrid();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_REQ_DUEL_FAIL_VAR0:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.LogError("PCCOMMAND_GC_REQ__DUEL_FAIL_VAR0");
					}
					// A failed duel request only closes "s1_8".
					TSingleton<UIPrefabManager>.Instance.UIDelete("s1_8");
				}
				break;

			case PacketCommandID.PCCOMMAND_CG_ACK_REQ_CHANGE_SERVER_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.LogError("PCCOMMAND_CG_ACK_REQ_CHANGE_SERVER_VAR1");
					}
					// The game connection is closed 0.1 seconds later, not during this packet's
					// handling.
					LeanTween.delayedCall(0.1f, () =>
					{
						CSGameConnector.Instance.Close();
					});
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SKILL_DAMAGE_VAR4:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
					long lTargetCMDUID = buf.ReadVarint64();
					long lSkillID = buf.ReadVarint64();
					long lBefore = buf.ReadVarint64();
					long lAfter = buf.ReadVarint64();
					// The damage shown is before minus after. A difference of 0 or less shows
					// nothing.
					long lDiff = lBefore - lAfter;
					if (lDiff > 0L)
					{
						float fDelay = 1.2f;
						// Skills 891 to 899 wait 2.0 seconds and others wait 1.2. For example,
						// skill 895 with values 500 and 320 shows 180 after 2.0 seconds.
						if (lSkillID >= 891 && lSkillID <= 899)
							fDelay = 2.0f;
						LeanTween.delayedCall(fDelay, () => OnDelayedSkillDamage(lTargetCMDUID, lSkillID, lDiff));
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_GAIN_STAR_REWARD_VAR2:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					// The star reward values are passed in the order they were read.
					TSingleton<CSGamePacket>.Instance.ReceiveGainStarReward(lValue1, lValue2);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_SUPPORTOR_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.ReceiveChangeSupportor(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_BUFF_LOG_VAR:
				{
					// Buff logs go whole to the battle log manager.
					TSingleton<CSBattleLogManager>.Instance.AddBuffLog(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_OPEN_CHANCE_VAR0:
				{
					// The chance UI open and update packets have no payload. A delete carries one
					// ID.
					TSingleton<CSGamePacket>.Instance.ReceiveOpenChanceUI();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_UPDATE_CHANCE_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.ReceiveUpdateChanceUI();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_DELETE_CHANCE_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.ReceiveDeleteChance(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_INIT_ACTIVITYRANK_VAR0:
				{
					// Rank init and completion carry no data. The three rank lists between them
					// are forwarded whole.
					TSingleton<CSGamePacket>.Instance.ReceiveInitActivityRank();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ADV_RANKLIST_VAR:
				{
					TSingleton<CSGamePacket>.Instance.ReceiveAdvRankData(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_PK_RANKLIST_VAR:
				{
					TSingleton<CSGamePacket>.Instance.ReceivePKRankData(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_GROWTH_RANKLIST_VAR:
				{
					TSingleton<CSGamePacket>.Instance.ReceiveGrowthRankData(dataLength, DataBuf);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_ACTIVITYRANK_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.ReceiveCompleteActivityRankData();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_END_REPEAT_BATTLE_VAR0:
				{
					// All repeat-battle state is cleared before the scene change.
					CSBattleObjectMgr.Instance.IsRepeat = false;
					CSBattleObjectMgr.Instance.RepeatRemain = 0L;
					CSBattleObjectMgr.Instance.MaxRepeat = 0L;
					CSBattleObjectMgr.Instance.TroopsObjectID = 0L;

					long lGuildID = Instance.Get_GuildID_Me();
					long lMyAID = Instance.GetMyAID();
					// Players who belong to their guild return to the guild area, and everyone
					// else returns to the city lobby.
					if (GuildManager.Instance.IsGuildJoin(lGuildID, lMyAID))
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
					else
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_BUY_TACTICSITEM_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lResult = buf.ReadVarint64();
					// The buy result and the tactics UI update go to their handlers. The update
					// carries no payload.
					TSingleton<CSGamePacket>.Instance.ReceiveBuyTacticsItemResult(lResult);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_UPDATE_TACTICS_UI_VAR0:
				{
					TSingleton<CSGamePacket>.Instance.ReceiveUpdateTacticsUI();
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_ATTACK_REQUEST_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lObjectID = buf.ReadVarint64();
					// The attack-request flag is cleared only for a troop object that exists
					// locally.
					DunTroopsObject troopsObject = DungeonManager.Instance.GetDunTroopsObject(lObjectID);
					if (troopsObject != null)
						troopsObject.P_IsAttackRequesting = false;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_USE_TACTICS_VAR4:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The four values are passed in packet order to the use-tactics handler.
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					long lValue3 = buf.ReadVarint64();
					long lValue4 = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.ReceiveUseTacticsResult(lValue1, lValue2, lValue3, lValue4);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_EXECUTED_TACTICS_VAR:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					// The count decides how many tactic IDs follow. A count of 0 or less gives an
					// empty list.
					long lCount = buf.ReadVarint64();
					List<long> tacticsList = new List<long>();
					for (int i = 0; i < lCount; i++)
					{
						long lTactics = buf.ReadVarint64();
						tacticsList.Add(lTactics);
					}
					TSingleton<CSGamePacket>.Instance.ReceiveExecutedTactics(tacticsList, lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CANUSE_TACTICS_VAR1:
				{
					if ( CSUtils.IsDebug() )
					{
						Debug.Log("PCCOMMAND_GC_CANUSE_TACTICS_VAR1");
					}
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					long lValue = buf.ReadVarint64();
					CSBattleUIUpdator.Instance.UpdateTacticsGroup();
					// The tactics group is refreshed every time. The hint message appears only
					// outside the tutorial troop and at player level 15 or higher. A non-empty
					// tactic list shows the can-use text, and an empty one shows the register
					// text.
					if (!TSingleton<TutorialInfo>.Instance.IsCurTutorialTroop())
					{
						long lMyAID = instance.GetMyAID();
						long lLevel = CSUsersInfo.Instance.GetPlayerLevel(lMyAID);
						if (lLevel >= 15L)
						{
							List<long> tactList = CSBattleObjectMgr.Instance.GetTactObjectList(lMyAID);
							if (tactList.Count > 0)
								MsgSystem2.Instance.OnMessage("TEXTBOX_CANUSE_TACTICS", 0L, 0L);
							else
								MsgSystem2.Instance.OnMessage("TEXTBOX_REGISTER_TACTICS", 0L, 0L);
						}
					}
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_ENTER_JEWELDUNGEON_VAR1:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// Entering the jewel dungeon returns one value for its handler.
					long lValue = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.ReceiveEnterJewelDungeon(lValue);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_ACK_REFILL_SOLDIER_VAR2:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The refill result values are passed on in the order read.
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.ReceiveResultRefillSoldier(lValue1, lValue2);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3:
				{
					CInputBuffer buf = new CInputBuffer(DataBuf, 0);
					// The three values from using an item are passed to their handler in the order
					// read.
					long lValue1 = buf.ReadVarint64();
					long lValue2 = buf.ReadVarint64();
					long lValue3 = buf.ReadVarint64();
					TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_GETITEM_FROM_USEINGITEM_VAR3(lValue1, lValue2, lValue3);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_OPEN_REVIVE_UI_VAR0:
				{
					// This sets only the dungeon manager's revive flag.
					DungeonManager.Instance.IsOpenReviveUI = true;
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_UPDATE_G4_9_GRID_VAR0:
				{
					// The "g4_9" grid is rebuilt only while that window is active.
					if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g4_9"))
					{
						TSingleton<UIPrefabManager>.Instance.UpdateGridByKeyValue("g4_9", "g4_9_2_1_1_Grid", 0L);
					}
				}
				break;

			// 길드 전장 신청 했음.
			case PacketCommandID.PCOMMAND_GC_JOINING_GWARWAITING_BIN_VAR2:
				{
					int offset = 0;

					CInputBuffer buf = new CInputBuffer( DataBuf , offset ) ;
					// The war ID and the current joining count are read in that order.
					long gWarID = buf.ReadVarint64();
					long currentJoiningCount = buf.ReadVarint64();
			
					TSingleton<CSGamePacket>.Instance.ReceiveGWarApply(gWarID, currentJoiningCount);
				}
				break;

			// 길드 전장 마스터 길드가 입장함.
			case PacketCommandID.PCCOMMAND_GC_MOVE_GWAR_BIN_VAR1 :
				{
					// The move packet changes straight to the guild war scene without reading its
					// payload.
					TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDWAR);
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_CLEAR_GWARBUF_BIN_VAR0 :
				{
					// Clearing the war buffs resets the dungeon sprites.
					LanvoTra.PlayerData.DungeonManager.Instance.ResetSprite();
				}
				break;
			case PacketCommandID.PCCOMMAND_GC_INIT_GWARBUF_PAR2:
				{
					int offset = 0;
					CInputBuffer buf = new CInputBuffer(DataBuf, offset);
                    long l_AID = buf.ReadVarint64();
					long l_value = buf.ReadVarint64();
					if ( CSUtils.IsDebug() )
					{
						Debug.LogError("PCCOMMAND_GC_INIT_GWARBUF_PAR2: " + l_AID + ", " + l_value);
					}
                    // A value of 0 resets the buff list on that player's nation, if the player and
                    // nation are found. The aurora update runs for any value, even when no troop
                    // object is found.
                    if (l_value == 0)
                    {
                        // 무조건 AID == MyAid임을 보장함.
                        PlayerInfoManager pi = Instance.GetPlayerInfo(l_AID);
                        if (pi != null)
                        {
                            Nation n = pi.GetMyNation();
                            if (n != null)
                                n.InitGWarBufList();
                        }
                    }
                    LanvoTra.PlayerData.DunTroopsObject obj = LanvoTra.PlayerData.DungeonManager.Instance.GetDuTroopsObjectByAID(l_AID);
                    CSCharacterObjectInfoManager.Instance.OnUpdateGuildWarAurora(obj);

				    // The buff list window "g48_2" is refreshed only for the local player's own
				    // AID, and only if it exists.
				    if (instance.GetMyAID() == l_AID)
				    {
                        CSG48_2 g48_2 = (CSG48_2)TSingleton<UIPrefabManager>.Instance.GetUIManager("g48_2");
                        if (g48_2)
                            g48_2.UpdateBuffList();
				    }
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_COMPLETE_GWARRESULT_BIN_VAR2:
				{
                    // A completed war result closes the "g48_7" window.
                    TSingleton<UIPrefabManager>.Instance.UIDelete("g48_7");
				}
				break;

			case PacketCommandID.PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0:
                {
                    // Man-to-man rank init and completion have no payload. The rank, attack and
                    // defence lists are forwarded whole.
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_INIT_MANTOMANRANK_VAR0();
                }
				break;

			case PacketCommandID.PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR:
                {
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_RANKLIST_VAR(dataLength, DataBuf);
                }
				break;

			case PacketCommandID.PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR:
                {
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_ATTACKLIST_VAR(dataLength, DataBuf);
                }
				break;

			case PacketCommandID.PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR:
                {
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_MANTOMAN_DEFENCDLIST_VAR(dataLength, DataBuf);
                }
				break;

			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0:
                {
                    TSingleton<CSGamePacket>.Instance.OnRcv_PCCOMMAND_GC_SENDCOMPLETE_MANTOMANRANK_VAR0();
                }
				break;

			// IDs without a case are ignored without reading DataBuf.
			default:
				break ;
        }
	}

	// Refreshes the commander on the commander screen, if it is open.
	void OnDelayedCommanderResult(long a_CMDUID)
	{
		// The "as" cast yields null when "g3_1" is missing or of another type, so the delayed
		// refresh does nothing then.
		CSG3_1 g3_1 = TSingleton<UIPrefabManager>.Instance.GetUIManager("g3_1") as CSG3_1;
		if (g3_1 != null)
		{
			// The grid item is refreshed before the selected commander panel.
			g3_1.OnUpdateSelectGridItem(a_CMDUID);
			g3_1.OnUpdateSelectCommander(a_CMDUID);
		}
	}

	// Shows the damage number over the target commander.
	void OnDelayedSkillDamage(long a_TargetCMDUID, long a_SkillID, long a_Damage)
	{
		// The damage value from the packet handler is passed as is with a leading 0 argument and
		// true as the last argument.
		CSBattleObjectMgr.Instance.ShowArithmeticEffect(0, a_TargetCMDUID, a_Damage, true);
	}
}
