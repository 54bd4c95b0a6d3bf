/*
 * Turns server command packets into client state, UI and scene changes for the player. OnCommand
 * switches on the command ID. Most cases read their values from numbered GlobalVar slots, starting
 * at 17, through PopMyVar. They then update managers such as ranks, mail, dungeon channels and
 * guilds, open or refresh UI prefabs by key, or change scenes, sometimes after a LeanTween delay.
 * The chat-log builders assemble markup strings that hold {CMD}/{ITM} link tags and {C} colour
 * tags. BattleEvent instances carry a target ID into delayed battle callbacks.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using DralaTec;
using System;
using System.Collections.Generic;
using SMGUIManager;

public partial class CSPlayer
{
	// 패킷 커맨드의 경우입니다.
	public void OnCommand(PacketCommandID CommandID, VarOwnerType OwnerType, long OwnerID)
	{
		// Each case pops its slots in order, 17 first. A failed PopMyVar uses return, which leaves
		// OnCommand entirely rather than just the case, so no value of a partly read packet is
		// applied. OwnerType and OwnerID are passed in but the cases take their data from
		// GlobalVar instead.
		switch(CommandID)
		{
			// The logout message is queued through MsgSystem2 before Disconnect is called, so the
			// user is told why the session ended; the debug log only appears in debug builds.
			case PacketCommandID.PCCOMMANDID_GC_DOUBLECONNECT:
				{
					if(CSUtils.IsDebug())
					{
						Debug.LogError("서버에서 다른 유저 로그인 했으니 종료 했다고 메세지 왔음. ");
					}
					MsgSystem2.Instance.OnMessage("SYS_LOGOUT_DOUBLECONNECT",0,0);
					CSGameConnector.Instance.Disconnect();
				}
				break;
			case PacketCommandID.PCCOMMAND_GC_INIT_AFTER_AUTH:
				// Connect 되면서 Init 되니깐 쓰지 않음. 
				break;
			// Runs once the server has sent all DB data. Its steps go in this order: mark
			// IsDBDataDownLoaded, request the chatting-channel login, clear the GUI inventory,
			// then branch on auto-login. Moving the scene change or Init ahead of the inventory
			// clear would run them on stale inventory state.
			case PacketCommandID.PCCOMMAND_GC_LOAD:
				{
					if(CSUtils.IsDebug())
					{
						Debug.Log(" PCCOMMANDID_GC_LOAD ");
					}

					// 캐릭터인포 RPC 끝
					TSingleton<SGIgawManager>.Instance.FirstTime("start_game");

					// 각종 인포들 로딩 완료 (ex damagepacket... 같이 서버에서 따로 보내지는 인포 등등)
					Instance.IsDBDataDownLoaded = true;

					// 여기서 채팅 채널에 접속을 시도 하니 콜백 받아서 처리하자
					CSGameConnector.Instance.RequestLoginToChattingChannel();

					// 로딩이 끝나 서버로 부터 DB정보를 모두 받은후
					// GUI Inventory를 초기화 시킨다.
					SMGUIManager.GUIManager.Instance.AllClearGUIInventory();

					// 자동 로긴 인가?
					if(GlobalConfig.Instance.IsAutoLoginTest == true)
					{
						// 길드가 있는지 체크 한다.
						long GID = Instance.GetPlayerData(0,(long)PlayerInfoType.PIT_GuildID);
						// A guild ID of 0 is read as "no guild". Only then does the auto-login
						// test send a chat command to make or join one.
						if(GID == 0)
						{	// 길드 없음 
							// Random.Range with int bounds returns 0 to 99. For example, with
							// guildCreatePer = 30, rolls 0–29 send makeguild (30%) and rolls 30–99
							// send joinguild; guildCreatePer = 0 always joins and 100 always
							// makes.
							if(UnityEngine.Random.Range(0,100) < GlobalConfig.Instance.guildCreatePer)
							{	// 길드 생성 
								CSChatManager.Instance.Request_Chat("/lua makeguild");
							}
							else	
							{	// 길드 참여 
								CSChatManager.Instance.Request_Chat("/lua joinguild");
							}
						}

						// Init and OnAutoLogined run for every auto-login, whether or not a guild
						// request was sent just above.
						Instance.Init();
						GlobalConfig.Instance.OnAutoLogined();
					}
					else	// 자동 로긴 아님.
					{
						// 배틀 시작 중 이면 넘어가지 않게.
						if(TSingleton<TutorialInfo>.Instance.IsMockBattleStarted() == false)
						{
							// Skipped while a mock battle is running, so the tutorial battle is
							// not torn down by the lobby scene change.
							TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.LOBBY, GameSceneSub.GSS_Lobby_City);
						}
					}
				}
				break;
			// Slot 17 is the member link ID and slot 18 the commander UID; both must pop before
			// DeleteCommander is called with the pair.
			case PacketCommandID.PCCOMMANDID_GC_DELETE_COMMANDER:
				{
					long MemberLinkID = 0L;
					long CommanderUID = 0L;

					// LinkID 를 추출해 낸다. 
					if(GlobalVar.Instance.PopMyVar(17/*LinkID */,out MemberLinkID) == false)
						return;
					// CommanderUID 를 추출해 낸다. 
					if(GlobalVar.Instance.PopMyVar(18/*CommanderUID*/,out CommanderUID) == false)
						return;
					// 내 이훌 에 영웅 삭제.
					myPlayerInfoManager.DeleteCommander(MemberLinkID,CommanderUID);
				}
				break;
			// If the client is already in the BATTLE scene, an error is logged and the scene
			// change is deferred by 0.1 s through LeanTween. Otherwise ChangeScene runs
			// immediately.
			case PacketCommandID.PCCOMMAND_GC_MAKE_START_BATTLE_UI:
				{
					if(CSUtils.IsDebug())
						Debug.Log("PCCOMMAND_GC_MAKE_START_BATTLE_UI");
					// 이하, 명령 배틀씬으로 감
					if(TSingleton<CSSceneManager>.Instance.eCurrentScene == eGameScene.BATTLE)
					{	// 배틀에서 오면 0.1초 후에 배틀을 초기화 해라
						Debug.LogError("Error:Call Battle In BattleScene");
						LeanTween.delayedCall(0.1f, () =>
						{
							CSSceneManager.Instance.ChangeScene(eGameScene.BATTLE);
						} );
					} else
					{
						TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.BATTLE);
					}
				}
				break;
			// Slot 17 holds the commander UID and slot 18 the item UID. If the commander is not
			// found, the packet is ignored without any log.
			case PacketCommandID.PCCOMMANDID_GC_ACK_DISMOUNTCOMMITEM_BIN12_VAR0:
			{
				// 영웅에게 서버로 부터 아이템 장착 정보가 왔다.
				long CommanderUID = 0L;
				long ITM_UID = 0L;
				if(GlobalVar.Instance.PopMyVar(17 /* Commander UID */, out CommanderUID) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18 /* Item UID */, out ITM_UID) == false)
					return;

				Commander _Commander = myPlayerInfoManager.GetCommander(CommanderUID);
				if(_Commander != null)
				{
					if(CSUtils.IsDebug())
						Debug.Log("장비 해제 해라. " + CommanderUID + " "+ ITM_UID);
					_Commander.DeleteItem(ITM_UID);
				}
			}
				break;
			// Answers the server's request for a new character name by immediately asking to make
			// a character with the fixed name "tempname" and the flag true; no name input UI is
			// shown here.
			case PacketCommandID.PCCOMMAND_GC_INSERT_NEWCHARRACTER_NAME:
			{
				if(CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_INSERT_NEWCHARRACTER_NAME ");
				}
				CSGameConnector.Instance.RequestMakeCharacter("tempname",true);
				break;
			}
			// The loading view is ended first, so the character UI opened by
			// OnInsertAnotherCharacter is not hidden behind it.
			case PacketCommandID.PCCOMMAND_GC_ANOTHER_CHARACTER:
			{
				TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
				OnInsertAnotherCharacter();
				break;
			}
			// Slots 17–19 hold ID, EffectID and Type. The buff is removed only when the battle
			// object with that ID still exists in CSBattleObjectMgr; otherwise nothing happens.
			case PacketCommandID.PCCOMMAND_GC_REMOVE_BUFF_PAR3:
			{
				long ID = 0L;
				long EffectID = 0L;
				long Type = 0L;

				if(GlobalVar.Instance.PopMyVar(17 /* ID */, out ID) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18 /* EffectID */, out EffectID) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(19 /* Type */, out Type) == false)
					return;

				CSBattleObject Obj = CSBattleObjectMgr.Instance.GetBattleObject(ID);
				if (Obj != null)
				{
					Obj.Remove_Buff(EffectID);
				}
			}
			// 랭킹 리셋 시킴.	
			break;
			// Slot 17's reset count is passed straight to CSRankManager.ResetRank.
			case PacketCommandID.PCCOMMAND_GC_RESET_RANK_PAR1:
			{
				long ResetCnt = 0;

				if(GlobalVar.Instance.PopMyVar(17 /* ResetCnt */, out ResetCnt) == false)
					return;
				CSRankManager.Instance.ResetRank(ResetCnt);
			}
			break;
			// 주간명성/정의 누적값 받음
			case PacketCommandID.PCCOMMAND_GC_SEND_ACCPOINT_PAR2:
			{

				// Both weekly accumulated scores are assigned before
				// OnRcv_PCCOMMAND_GC_SENDCOMPLETE_RANK is called, and neither is assigned unless
				// both slots popped.
				long WFacPoint;
				long WJusPoint;

				if(GlobalVar.Instance.PopMyVar(17/*주간명성*/, out WFacPoint) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18/*주간정의*/, out WJusPoint) == false)
					return;

				// 주간 누적값 설정
				CSRankManager.Instance.WeekFameAccScore = WFacPoint;
				CSRankManager.Instance.WeekJusticeAccScore = WJusPoint;

				CSGamePacket.Instance.OnRcv_PCCOMMAND_GC_SENDCOMPLETE_RANK();
			}
			// 서버 시간 수신
			break;
			case PacketCommandID.PCOMMANDID_GC_SENDCOMPLETE_SERVERTIME_PAR2:
			{
			}
			break;
			// 타인 정보 받아옴.
			case PacketCommandID.PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_ITEM_PAR1:
			{
				// The other-user info window is shown only when the background map is not the
				// player's own city. IsRequestingOtherPlayerInfo is reset to NONE in either case.
				long TO_ID;

				if(GlobalVar.Instance.PopMyVar(17 /* TO_ID */, out TO_ID) == false)
					return;

				if(CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
				{	// 받은 타인 정보 창 보여 줌
					CSLocalMapViewController.Instance.ShowLocalOtherUserInfo(TO_ID);

				}		

				Instance.IsRequestingOtherPlayerInfo = RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE;
			}
			break;
			// 우편 정보 호출1. 
			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MAILLIST_PAR1:
			{
				if(CSUtils.IsDebug()) Debug.Log("PCCOMMAND_GC_SENDCOMPLETE_MAILLIST_PAR1");

				// The mail inventory is reset, then g2_7 is opened only if it is not already
				// managed, and its grid is refreshed. The cast to CSG2_7 relies on g2_7 being
				// registered by that point.
				long Count;

				if(GlobalVar.Instance.PopMyVar(17 /* Count */, out Count) == false)
					return;

				// 우편 인벤 초기화.
				CSMailManager.Instance.InitMailInven();

				// 보냈다는거 받고 우편 다시 열어준다.
				if(!TSingleton<UIPrefabManager>.Instance.IsUIManger ("g2_7"))
				{
					TSingleton<UIPrefabManager>.Instance.UIOpen("g2_7", true);
				}

				CSG2_7 _UI = (CSG2_7)TSingleton<UIPrefabManager>.Instance.GetUIManager ("g2_7");
				_UI.UpdateGrid ();

			}
			break;
			// 편지 보내기
			case PacketCommandID.PCCOMMAND_GC_SEND_LETTER_PAR4:
				if(CSUtils.IsDebug()) Debug.Log("편지 전송 완료");
				break;
			// 우편 삭제
			case PacketCommandID.PCCOMMAND_GC_DEL_LETTER_PAR1:
			{
				if(CSUtils.IsDebug()) Debug.Log("편지 삭제 완료");
				long UID;

				if(GlobalVar.Instance.PopMyVar(17/*LetterUID*/, out UID) == false)
					return;
				// 우편 인벤에서 해당 메일 삭제.

				CSMailManager.Instance.DeleteMail(UID);
				CSG2_7 _2_7 = (CSG2_7)TSingleton<UIPrefabManager>.Instance.GetUIManager("g2_7");
				if (_2_7 != null)
					_2_7.UpdateGrid ();

				// 우편 삭제 했으니 팝업 닫아.
				// 하나의 메일 창이 열려 있으면 닫아준다. ( 삭제 했으니 ) 
				if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g2_9"))
				{
					TSingleton<UIPrefabManager>.Instance.UIDelete("g2_9");
				}

				// 알람 다시 보내라.
				if (CSMailManager.Instance.IsUpdateAlarm)
					TSingleton<CSAlarmManager>.Instance.OnUpdateAlarms ();
			}
			break;
			// 편지 보내기 실패시
			case PacketCommandID.PCOMMAND_GC_ERROR_LETTER_SEND:
				if(CSUtils.IsDebug()) Debug.Log("편지 보내기 실패");
			break;
			// 파견 하고 영웅 관련
			case PacketCommandID.PCCOMMAND_GC_MISSION_CONFIRM_SERIAL:
			{
				long UID;

				if(GlobalVar.Instance.PopMyVar(17 /* LinkID */, out UID) == false)
					return;
					
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_MISSION_RESULT_SERIAL:
			{
				long UID;

				if(GlobalVar.Instance.PopMyVar(17 /* LinkID */, out UID) == false)
					return;
			}break;

			//무림 던전 입장 했다는 받음.
			case PacketCommandID.PCCOMMAND_GC_ENTER_WORLDINSDUN_PAR2:
			{	
				// AID, ChannelID를 빼온다. 
				long ChannelID = 0;
				// Slot 17 is the entering AID and slot 18 the channel ID; this order differs from
				// the local declarations above.
				long EnterAID = 0;
				
				if(GlobalVar.Instance.PopMyVar(17, out EnterAID) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18, out ChannelID) == false)
					return;
					
				// AID를 순서대로 저장해 놓아야 한다.
				CSDungeonChannelMgr.DunChannelInfo _Info;
				// UserList keeps AIDs in entry order. A repeated AID is logged in debug builds and
				// not added again. For example, if list [5, 9] receives 9, it stays [5, 9]. An
				// unknown channel ID leaves every list unchanged.
				if(CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(ChannelID, out _Info) == true)
				{
					if(_Info.UserList.Contains(EnterAID) == true)
					{
						if(CSUtils.IsDebug())
						{
							Debug.Log("CriticalError EnterAID is already entered " + EnterAID);
						}
					}
					else
					{
						_Info.UserList.Add(EnterAID);
					}
				}
			}
			break;
		
			// 무림 던전 나간다는 거 받음.
			case PacketCommandID.PCCOMMAND_GC_USER_OUT_INSDUN_PAR2:
			{
				// ChannelID, AID를 빼온다. 
				long ChannelID = 0;
				// Slot 17 is the leaving AID and slot 18 the channel ID, the same order as the
				// enter packet.
				long AID = 0;
								
				if(GlobalVar.Instance.PopMyVar(17, out AID) == false)
					return;			
				if(GlobalVar.Instance.PopMyVar(18, out ChannelID) == false)
					return;
				
				if(CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_USER_OUT_INSDUN_PAR2 " + AID + " " + ChannelID);
				}
				
				CSDungeonChannelMgr.DunChannelInfo _Info;
				// The AID is removed only if present; an AID that was never recorded only produces
				// debug logs. An unknown channel leaves all lists unchanged.
				if(CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(ChannelID, out _Info) == true)
				{			
					if(_Info.UserList.Contains(AID)== true)
					{
						_Info.UserList.Remove(AID);
					}
					else
					{
						if(CSUtils.IsDebug())
						{
							Debug.Log("CriticalError EnterAID is not existed " + AID);
						}
						if(CSUtils.IsDebug())
						{
							Debug.Log("User 아웃 " + AID);
						}
					}
				}
				
				// 퇴장한 AID가 나라면.
				if(AID == Instance.GetMyAID())
				{
				}
			}break;
		
			// 무림 던전 파티장 교체 됬음을 받는다. DROP(Party Change)
			case PacketCommandID.PCCOMMAND_GC_CHANGE_LEADER_PAR2:
			{
				// AID, ChannelID를 빼온다. 
				long LeaderAID = 0;
				long ChannelID = 0;
			
				// The newly constructed DunChannelInfo is replaced by FindChannelInfo_Dun's out
				// value. LeaderAID is written only when the channel is found.
				CSDungeonChannelMgr.DunChannelInfo _Info = new CSDungeonChannelMgr.DunChannelInfo();
				if(GlobalVar.Instance.PopMyVar(17, out LeaderAID) == false)
					return;			
				if(GlobalVar.Instance.PopMyVar(18, out ChannelID) == false)
					return;
			
				if(CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(ChannelID, out _Info) == true)
				{	
					_Info.LeaderAID = LeaderAID;
				
					if(CSUtils.IsDebug())
					{
						Debug.Log("PCCOMMAND_GC_CHANGE_LEADER_PAR2" + "channelID= " + ChannelID + "LeaderAID= " + LeaderAID);
					}
				}
				
				if(CSUtils.IsDebug())
				{
					Debug.Log("Not Finded ChannelID PCCOMMAND_GC_CHANGE_LEADER_PAR2 Why");
				}
			}				
			break;	
			case PacketCommandID.PCCOMMAND_GC_ENTER_INSDUN_PAR2:
			{
				long ChannelID;				
				if(GlobalVar.Instance.PopMyVar(17 /* channelID */, out ChannelID) == false)
					return;			
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_USER_OUT_DUNGEON_PAR2:
			{
				if(CSUtils.IsDebug()) Debug.Log("PCCOMMAND_GC_USER_OUT_DUNGEON_PAR2");
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_START_NATIONINSDUN_PAR4:
			{
				// Slots 17–19 hold Order, Param and State. The default dungeon's guild-war order
				// and battle state are set only when GetDefaultDungeon returns a dungeon.
				long Order;
				long Param;
				long State;
				  
				if(GlobalVar.Instance.PopMyVar(17 /* Order */, out Order) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18 /* Param */, out Param) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(19 /* State */, out State) == false)
					return;

				LanvoTra.PlayerData.Dungeon df = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();
				if(df != null)
				{
					// Order 0, 1 or 2 maps to GWarDun_Order_One; any other value, e.g. 3 or -1,
					// maps to GWarDun_Order_Two.
					if((int)Order == 0 || (int)Order == 1 || (int)Order == 2)
					{
						df.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_One;
					}
					else
					{
						df.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_Two;
					}

					// Only State 1 means DunState_After; every other value, including 0, sets
					// DunState_Ing.
					if(State == 1)
					{
						df.M_GWarDun_BattleState = GWarDun_BattleState.DunState_After;
					}
					else
					{
						df.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Ing;
					}
				}
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_ONEND_DUNGEON_PAR3:
            {
                // Slots 17–19 hold the winner team type, the return-selection delay in
                // milliseconds and the clear time.
                long WinnerTeamType;
                long SelectReturnDelayTime;
                long ClearTime;

                if (GlobalVar.Instance.PopMyVar(17, out WinnerTeamType) == false)
                    return;
                if (GlobalVar.Instance.PopMyVar(18, out SelectReturnDelayTime) == false)
                    return;
                if (GlobalVar.Instance.PopMyVar(19, out ClearTime) == false)
                    return;

                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_ONEND_DUNGEON_PAR3 WinnerTeamType :" + WinnerTeamType + " selectReturnDelayTime : " + SelectReturnDelayTime + " time : " + ClearTime);
                }

                LanvoTra.PlayerData.Dungeon df = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();
                if (df != null)
                {
                    // The battle state becomes DunState_After for both winners and losers; only
                    // winner type 1 updates the guild manager's clear and auto-select times.
                    df.M_GWarDun_BattleState = GWarDun_BattleState.DunState_After;
                    if (WinnerTeamType == 1)
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("Dungeon Clear");
                        }
                        // 소탕 가능 시간.
                        LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime = ClearTime;
                        // 선택 제한 시간.
                        LanvoTra.PlayerData.GuildManager.Instance.PDunAutoSelectTime = DateTime.Now.AddMilliseconds((double)SelectReturnDelayTime);
                    }

                    DUNGEON_TYPE eType = DungeonManager.Instance.GetCurDungeonType();
                    // The g48_5 result UI is opened only for guild-war dungeons and receives the
                    // raw winner team type.
                    if (eType == DUNGEON_TYPE.DUN_GUILDWAR)
                    {
                        CSG48_5 _48_5 = (CSG48_5)TSingleton<UIPrefabManager>.Instance.UIOpen("g48_5", true);
                        if (_48_5 != null)
                        {
                            _48_5.InitUI();
                            _48_5.UpdateWinner(WinnerTeamType);
                        }
                    }
                }
            }break;
			case PacketCommandID.PCCOMMAND_GC_DUNGEON_RETURNINFO_VAR2:
			{
				// Slots 17–21 hold reward type, two reward data values, order and UID. RewardType
				// is narrowed to int before being cast to NikeShopItemType.
				long RewardType;
				long RewardData1;
				long RewardData2;
				long Order;
				long UID;
				  
				if(GlobalVar.Instance.PopMyVar(17 /* RewardType */, out RewardType) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18 /* RewardData1 */, out RewardData1) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(19 /* RewardData2 */, out RewardData2) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(20 /* Order */, out Order) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(21 /* UID */, out UID) == false)
					return;

				LanvoTra.PlayerData.Dungeon df = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();
				if(df != null)
				{
					df.UpdateDunReturnInfo((int) Order, (NikeShopItemType) (int)RewardType, RewardData1, RewardData2, UID);

					DUNGEON_TYPE eType = DungeonManager.Instance.GetCurDungeonType();
					// A selection with Order 1 in a single dungeon, while the personal-dungeon
					// reward quest is in progress, only writes a debug log.
					if (Order == 1 && eType == DUNGEON_TYPE.DUN_SINGLE)
					{
						if (myPlayerInfoManager.IsHavingQuestIng((long)ServerLinkQuestType.QUEST_PersonalDungeon_ClearAndSelectReward))
						{
							if (CSUtils.IsDebug()) Debug.Log("개인 던전 선택 완료.");
						}
					}

					long count = df.DunReturnCount;
					// The reward info request fires only when DunReturnCount is exactly 5. For
					// example, count 4 or 6 does nothing, and the request is skipped if g22_4 is
					// not open.
					if (count == 5)
					{
						CSG22_4 _22_4 = (CSG22_4)UIPrefabManager.Instance.GetUIManager("g22_4");
						if (_22_4 != null)
						{
							// 서버에게 선택한 보상 정보를 요청한다. -> 응답 OnIPCMD_SlctRewardDone
							_22_4.OnReceiveRewardInfo();
						}
					}
				}
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_END_ALLDUNGEON_PAR0:
				break;
			case PacketCommandID.PCCOMMAND_GC_OPENASSETUI_PAR2:
			{
				long UIType;
				long Sub;
				  
				// Slots 17 and 18 hold the UI type and sub value; apart from the debug log,
				// nothing is done with them here.
				if(GlobalVar.Instance.PopMyVar(17 /* UIType */, out UIType) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18 /* Sub */, out Sub) == false)
					return;
				if(CSUtils.IsDebug())
				{
					Debug.Log("Open AssetUI " + UIType + " " + Sub);
				}
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_NOTIFY_INVITE_PAR1:
			{
				long AID;
				  
				// Slot 17's AID is added to the guild invite list through OnInvitedGuild.
				if(GlobalVar.Instance.PopMyVar(17 /* AID */, out AID) == false)
					return;
				// 길드 초대 리스트에 넣는다.
				LanvoTra.PlayerData.GuildManager.Instance.OnInvitedGuild(AID);
			}
			break;
            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_OTHERGUILD:
            {
                // 빠르게 진행 되니 약간의 딜레이 후 씬 전환.
                float delayPYW = 0.8f;

                // The 0.8 s delay is held in a local and captured by the LeanTween callback; the
                // scene change happens after OnCommand has returned.
                LeanTween.delayedCall(delayPYW, () =>
                {
                    TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDOTHERAREA);
                });

            }
			break;
			case PacketCommandID.PCCOMMAND_GC_NOTIFY_DUEL_PAR1:
			{
                Debug.LogError ("PCCOMMAND_GC_NOTIFY_DUEL_PAR1");
				long AID;
				  
				// Slot 17 is the challenger's AID, which is either echoed back in an automatic
				// reply or passed to the s1_6 duel prompt.
				if(GlobalVar.Instance.PopMyVar(17 /* AID */, out AID) == false)
					return;
			
				if(CSUtils.IsDebug())
					Debug.LogError("다른유저가 결투 신청 옮.");
				
				// When the player's stored duel-deny setting is on, no UI is shown. A reply packet
				// is built that holds the challenger AID followed by the fixed value 2, each
				// written as a 64-bit variant.
				if(PlayerPrefsInfo.Instance.GetDuelDenyState() == true)
				{
					byte[] packet = new byte[VarParser.PACKETSIZE_64];
					COutputBuffer op = new COutputBuffer(packet);
					op.WriteVariant64(AID);
					op.WriteVariant64(2);
					// Only op.Length() bytes of the 64-byte buffer are sent, so the packet size
					// equals what was actually written.
					CSGameConnector.Instance.SendSerialPacket(PacketCommandID.PCCOMMAND_CG_ACK_DUEL_BIN8_VAR1, op.Length(), packet);
				}
				else
				{
					// 상대방이 날 결투 신청. 응답or거절 물음.
                    CSSoundController.Instance.AddAudioSource (null, "External/Sound/UI2/PvP");
					// The PvP sound is played before the s1_6 prompt opens with the challenger AID
					// as its value.
					TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_6", 0, AID);
				}
				
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_RECV_RAISE_PAR1:
			{
				long PropertyIndex;
				  
				if(GlobalVar.Instance.PopMyVar(17 /* PropertyIndex */, out PropertyIndex) == false)
					return;
			}
			break;
            case PacketCommandID.PCCOMMAND_GC_SENDED_COMPETE_LIST_PAR0:
            {
                CSGamePacket.Instance.OnRcv_PCCOMMAND_GC_SENDED_COMPETE_LIST_PAR0();
            }
            break;

			case PacketCommandID.PCCOMMAND_GC_SENT_REFRESH_COMPETE_PAR0:
			{
                // 결투 했음으로 인해 전적, 승점 갱신 했으니 다시 받아와라.
				CSGamePacket.Instance.OnRcv_PCCOMMAND_GC_SENT_REFRESH_COMPETE_PAR0();
			}
			break;

			case  PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MYCOMPETE_PAR0:
			{
				break;
			}

			// 무림 통천탑 갱신
			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_PDUN_RANK:
			{
				if(CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_SENDCOMPLETE_PDUN_RANK");
				}
				// g22_1 is opened and initialised before the loading view ends, so the ranking UI
				// is ready when the loading screen goes away.
				CSG22_1 _1 = (CSG22_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g22_1", true);
				_1.InitUI();
				TSingleton<CSLoadingEffect>.Instance.LoadingViewEnd();
			}
			break;
			
			case PacketCommandID.PCCOMMAND_GC_PDUN_LEFTTIME:
			{
				if(CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_PDUN_LEFTTIME");
				}
				long LeftTime;
				  
				// PDunClearTime is reset to 0 before OnReceive_PDun_LeftTime receives the new left
				// time from slot 17.
				if(GlobalVar.Instance.PopMyVar(17 /* LeftTime */, out LeftTime) == false)
					return;
				
				// 소탕 가능.
				LanvoTra.PlayerData.GuildManager.Instance.PDunClearTime = 0;
				// 소탕 가능 시간.
				LanvoTra.PlayerData.GuildManager.Instance.OnReceive_PDun_LeftTime(LeftTime);
				
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0:
			{

                CSGamePacket.Instance.OnRcv_PCCOMMAND_GC_ACK_CHANGE_CHEEREUP_SLOT_BIN_VAR0();
			}
			break;

 			case  PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GRWAR_RANK:
			{
				break;
			}
			// 무림 챔피언 결정전 순위 갱신.
		
			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GDG_RANK :
			{
                CSRankManager.Instance.ResetGDungeonList();
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_RECV_TOP10USERINFO_PAR1:
			{
			}
			break;
			case PacketCommandID.PCCOMMAND_GC_START_REVIVAL_TIMER_PAR1:
			{
				// 유저가 부활 시간이다.
				long uid = 0;
				// The slot 17 UID must pop, but IsRevivalState is set to true for the battle
				// object manager no matter which UID arrived.
				if(GlobalVar.Instance.PopMyVar(17 , out uid) == false)
					return;

				CSBattleObjectMgr.Instance.IsRevivalState = true;
				
			}
			break;

			case PacketCommandID.PCOMMANDID_GC_ENTER_OTHERGUILDAGIT_PAR1:
			{
				if(CSUtils.IsDebug())
				{
					Debug.Log("PCOMMANDID_GC_ENTER_OTHERGUILDAGIT_PAR1");
				}

				long GID;
				// The guild ID from slot 17 goes to OnReceive_Enter_OtherGuildAgit before the
				// retention event is recorded.
				if(GlobalVar.Instance.PopMyVar(17 , out GID) == false)
					return;

				LanvoTra.PlayerData.GuildManager.Instance.OnReceive_Enter_OtherGuildAgit(GID);

				// 길드 아지트 입장 되면서.
				TSingleton<SGIgawManager>.Instance.Retention("act_corps_gate");
			}
			break;


			case PacketCommandID.PCCOMMANDID_GC_AUTOUSEITEM_RESULT2_BIN8:
			{
				long EID;
				
				if(GlobalVar.Instance.PopMyVar(17, out EID) == false)
					return;
			}
			break;

			case PacketCommandID.PCCOMMAND_GC_BATTLE_ATTACK_SERIAL:
			{   // 공격을 한다. 
				// Each attack packet gets its own BattleEvent, so several delays pending at once
				// keep their own TO_ID values. The target is written straight into the instance's
				// field by PopMyVar.
				CSPlayer.BattleEvent eef = new CSPlayer.BattleEvent();
				
				if(GlobalVar.Instance.PopMyVar(17 , out eef.TO_ID) == false)
					return;

				if (CSUtils.IsDebug())
				{
					Debug.Log("애니시작 해라.");
				}
				
				// 여기서 대충 시간 뒤에 발동 되게 하면 좋겠응 .
				LeanTween.delayedCall(0.5f, eef.BattleEvent_Attack);

                
			}			
			break;
			case PacketCommandID.PCCOMMAND_GC_BATTLE_USE_SKILL_SERIAL:
			{
				// 배틀에 나온다.
				CSPlayer.BattleEvent eef = new CSPlayer.BattleEvent();
				
				if(GlobalVar.Instance.PopMyVar(17 , out eef.TO_ID) == false)
					return;

				// 여기서 대충 시간 뒤에 발동 되게 하면 좋겠응 .
				LeanTween.delayedCall(0.5f, eef.BattleEvent_USESKill);				
			}			
			break;
			case PacketCommandID.PCCOMMAND_GC_BATTLE_KILL_CHAR_SERIAL:
			{
			}
			break;
			// 배틀에 건물 나옴.
			case PacketCommandID.PCCOMMAND_GC_BATTLE_CREATE_OBJECT_SERIAL:
			{
			}
			break;
			// 배틀 건물 증발.
			case PacketCommandID.PCCOMMAND_GC_BATTLE_REMOVE_OBJECT_SERIAL:
			{
			}
			break;
                


			// 모의 전투 리플레이 이벤트 처리.
			case PacketCommandID.PCCOMMAND_GC_REPLAY_ALS_SERIAL:
				break;
			// 아이덴티 이벤트 강제 해지.
			case PacketCommandID.PCCOMMAND_GC_IDENTIFY_PAR0:
				break;
			case PacketCommandID.PCCOMMAND_GC_CSV_INIT_SERIAL:
				{
					long tp = 0;
					
					// Only a value of exactly 1 marks the server as a PK server; any other value,
					// including 0, clears the flag. The flag is set before the CSV data is reset.
					if(GlobalVar.Instance.PopMyVar(17 , out tp) == false)
						return;
					
					if(tp == 1)
					{
						GlobalConfig.Instance.IsPKServer = true;
					}
					else
					{
						GlobalConfig.Instance.IsPKServer = false;
					}
					CSVDataParser.Instance.ResetCSVData();
				}
				break;
			case PacketCommandID.PCCOMMAND_GC_NOTIFY_GACHARCAPSULE_PAR3:
				{
					long AID = 0;
					long ITM_TID = 0;
					long ITM_UID = 0;
					
					if(GlobalVar.Instance.PopMyVar(17 , out AID) == false)
						return;
					if(GlobalVar.Instance.PopMyVar(18 , out ITM_TID) == false)
						return;
		 			if(GlobalVar.Instance.PopMyVar(19 , out ITM_UID) == false)
						return;

				}
				break;
			case PacketCommandID.PCCOMMAND_GC_RAID_SENDCOMPLETE_PAR0:
				if(CSUtils.IsDebug())
				{
					Debug.Log("PCCOMMAND_GC_RAID_SENDCOMPLETE_PAR0");
				}
				
				// Both open-request flags are one-shot: each is cleared before its UI opens. If
				// both are set, the raid UI and the jewel raid UI both open.
				if(CSRaidInfo.Instance.IsOpenRaidUI)
				{
					CSRaidInfo.Instance.IsOpenRaidUI = false;

					CSG31_1 raidUI = (CSG31_1)TSingleton<UIPrefabManager>.Instance.UIOpen("g31_1", true);
					raidUI.InitUI();
				}

				if(CSRaidInfo.Instance.IsOpenJewelRaidUI)
				{
					CSRaidInfo.Instance.IsOpenJewelRaidUI = false;

					// The jewel dungeon's nation TID is turned into a nation ID through the Nation
					// CSV's NAT_INDEX column. That ID is then used to look up the guild's last
					// raid info.
					long nationID = CSVDataParser.Instance.GetCSVIntData("Nation","NAT_INDEX",DungeonManager.Instance.JewelNationTID);
					CSRaidInfo.MyGuildRaidInfo info =  CSRaidInfo.Instance.GetLastRaidInfoByNationGID(nationID);
					// With no previous raid info g46_8 opens; otherwise g46_7 opens and its list
					// is refreshed.
					if(info == null)
					{							
						TSingleton<UIPrefabManager>.Instance.UIOpen("g46_8", true);
					}
					else
					{
						CSG46_7 _46_71 = (CSG46_7)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_7", true);
						_46_71.UpdateList();
					}
										
				}
				

				break;
			case PacketCommandID.PCCOMMAND_GC_RECV_TEAMINFO_PAR2:
                
				// This case has no braces, so these locals belong to the whole switch block and
				// their names cannot be declared again in any other case.
				long InvitorAID = 0;
				long TName_ID = 0;

				if(GlobalVar.Instance.PopMyVar(17 , out InvitorAID) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18 , out TName_ID) == false)
					return;

				break;
			case PacketCommandID.PCCOMMAND_GC_NOTIFY_KICKUSER_PAR2:
			{
				//주최자와 강제 퇴장된 AID 가져옴
				long KickerAID;
				long KickedAID;
				
				// Slot 17 is the kicker's AID and slot 18 the kicked AID.
				if(GlobalVar.Instance.PopMyVar(17 , out KickerAID) == false)
					return;
				if(GlobalVar.Instance.PopMyVar(18 , out KickedAID) == false)
					return;

			}
				break;

			// 성곽 전장 씬 넘어갈 때
			case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDWARFIELDMAPINFO_PAR0:
                break;

			case PacketCommandID.PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_PAR2:
            {
				// 타인 정보 요청 한거 받음
				long OtherUserAID = 0;
				// Slot 17 is the other user's AID. The chat UI is hidden and s1_3 deleted before
				// g25_1 opens in the mode for viewing another user's character.
				if (GlobalVar.Instance.PopMyVar(17, out OtherUserAID) == false)
					return;

                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_ACK_OTHERPLAYERINFO_CMD_ITEM_PAR1 " + OtherUserAID);
                }

				CSChatManager.Instance.Set_Active_ChatUI(false);
				TSingleton<UIPrefabManager>.Instance.UIDelete("s1_3");
				TSingleton<UIPrefabManager>.Instance.UIOpen("g25_1", true);

				CSG25_1 _25_1 = (CSG25_1)TSingleton<UIPrefabManager>.Instance.GetUIManager("g25_1");
                _25_1.UpdateUserInfo(OtherUserAID, (long)OtherUserInfoType.OUIT_WatchFromOtherUser);	//타인 캐릭터창에서 보기
                _25_1.UpdateTab();				
				// Input blocking is lifted and the pending request reset is cancelled only after
				// g25_1 is filled, so the user cannot act on a half-built window.
				TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
				TSingleton<CSUIManagerUtils>.Instance.CancelResetUserRequest();	//정보 요청 2초 리셋 취소
			}
			break;
            case PacketCommandID.PCCOMMAND_GC_POPULARPOINT_INFO_SENDCOMPLETE:
			{
				if(CSUtils.IsDebug())
				{
					Debug.Log("CCOMMAND_GC_POPULARPOINT_INFO_SENDCOMPLETE ");
				}

                // Only one branch runs, in this priority: the chaos UI flag, then the lobby chaos
                // flag, then a non-zero CurChaosGuildID, which leads to the GUILDAREA scene;
                // otherwise g2_3 is sent an update message. Each UI flag is cleared after use, so
                // the next packet falls through to later branches.
                if (CSRankManager.Instance.IsOpenChaosUI)
                {
                    CSG1_34 _1_34 = (CSG1_34)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_34", true);
                    _1_34.InitUI();
                    CSRankManager.Instance.IsOpenChaosUI = false;
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                }
                else if (CSRankManager.Instance.IsOpenLobbyChaosUI) 
                {
                    // 원수 토벌전 1일 경우.
                    CSG1_39  _1_39 = (CSG1_39)TSingleton<UIPrefabManager>.Instance.UIOpen("g1_39", true);
                    if (_1_39 != null)
                    {
                        _1_39.InitUI();
                    }
                    CSRankManager.Instance.IsOpenLobbyChaosUI = false;
                    TSingleton<CSUIManagerUtils>.Instance.PreventInput(false);
                    // 원수 토벌전 모험참여 인원
                    TSingleton<SGIgawManager>.Instance.Retention("act_revenge");
                }
                else if(LanvoTra.PlayerData.GuildManager.Instance.CurChaosGuildID > 0) 
                {
                    TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDAREA);
                }
                else
                {
                    UIPrefabManager.Instance.SendMsg("uimainroot", "g2_3", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0, 0, "g2_3_4_5_Chaos");
                }
                
            }
                break;


            case PacketCommandID.PCCOMMAND_GC_OTHERGUILD_ALLMEMBERINFO_SEND_COMPLETE_PAR1:
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("PCCOMMAND_GC_OTHERGUILD_ALLMEMBERINFO_SEND_COMPLETE_PAR1");
                }
                long AID = 0;
                if (GlobalVar.Instance.PopMyVar(17, out AID) == false)
                    return;

                // The slot 17 value becomes CurChaosGuildID, which is the value the popular-point
                // case checks for a positive guild ID.
                LanvoTra.PlayerData.GuildManager.Instance.CurChaosGuildID = AID;
                TSingleton<CSSceneManager>.Instance.ChangeScene(eGameScene.GUILDCHAOS);
            }
            break;

			default:
			// Unhandled command IDs are only logged in debug builds; nothing else happens.
			if(CSUtils.IsDebug())
			{
				Debug.Log("OnCommand(PacketCommandID Is Default : Warnning " + CommandID);
			}
			break;
		}
	}

	/// <summary>
	/// Builds a hero chat line: the first string, then a {CMD EID TID} link and the bracketed name,
	/// a colour tag, and then the second string. If the hero is unknown, TID stays 0 and the name
	/// is looked up with TID 0.
	/// </summary>
	public string MakeChatLogOfCMD(long EID, int par1, int par2)
	{
		long CMD_TID = 0;
		Commander cmd = Instance.GetCommander(EID);
		if(cmd != null)
		{
			CMD_TID = cmd.GetCMD_TID();
		}

		string CMD_Name_Check = CSVDataParser.Instance.GetCSVData("Commander", "CMD_NAME_CLIENT", CMD_TID);
		string cmdname = " [" + GUIManager.GetStringFromStringTable(CMD_Name_Check) + "] ";
		string MyString = StringManager.Instance.GetOriginStringFromStringTable(par1);
		// With EID 12 and a commander TID of 3, the link reads "{CMD 12 3}", followed by the
		// bracketed name and the F05A1EFF colour tag. An unknown commander gives "{CMD 12 0}".
		MyString = MyString + "{CMD " + EID.ToString() + " " + CMD_TID.ToString() + "}" + cmdname + " {C F05A1EFF}";
		MyString = MyString + StringManager.Instance.GetOriginStringFromStringTable(par2);
		return MyString;
	}

	/// <summary>
	/// Like MakeChatLogOfCMD, but the whole line starts in C8FF64FF, and that colour, not F05A1EFF,
	/// is set again after the commander link.
	/// </summary>
	public string MakeChatLogOfCMDByMe(long EID, int par1, int par2)
	{
		long CMD_TID = 0;
		Commander cmd = Instance.GetCommander(EID);
		if(cmd != null)
		{
			CMD_TID = cmd.GetCMD_TID();
		}

		string CMD_Name_Check = CSVDataParser.Instance.GetCSVData("Commander", "CMD_NAME_CLIENT", CMD_TID);
		string cmdname = " [" + GUIManager.GetStringFromStringTable(CMD_Name_Check) + "] ";
		string MyString = "{C C8FF64FF}" + StringManager.Instance.GetOriginStringFromStringTable(par1);
		MyString = MyString + "{CMD " + EID.ToString() + " " + CMD_TID.ToString() + "}" + cmdname + " {C C8FF64FF}";
		MyString = MyString + StringManager.Instance.GetOriginStringFromStringTable(par2);
		return MyString;
	}

	/// <summary>
	/// The item's TID is read from its data when the item is found by UID. For an unknown UID, both
	/// TID and the looked-up name use 0, e.g. "{ITM 40 0}".
	/// </summary>
	private string MakeChatLogOfITM(long EID, int par1, int par2)
	{
		long TID = 0;
		long ITM_GRADE = 0;
		LanvoTra.PlayerData.ItemComponent Item = Instance.GetItemByUID(EID);
		if(Item != null)
		{
			Item.GetData((int)eITEM.TID, out TID);
			ITM_GRADE = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", TID);
		}

		string CMD_Name_Check = CSVDataParser.Instance.GetCSVData("Item", "ITEM_STRING", TID);
		string Itmname = " [" + GUIManager.GetStringFromStringTable(CMD_Name_Check) + "] ";

		string MyString = StringManager.Instance.GetOriginStringFromStringTable(par1);
		// The ITM link carries the item UID and its TID, followed by the bracketed item name and
		// the F05A1EFF colour tag before the second string.
		MyString = MyString + "{ITM " + EID.ToString() + " " + TID.ToString() + "}" + Itmname + " {C F05A1EFF}";
		MyString = MyString + StringManager.Instance.GetOriginStringFromStringTable(par2);

		if(CSUtils.IsDebug()) Debug.Log(MyString);

		return MyString;
	}	


	private void OnInsertNewCharacter()
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("OnInsertNewCharacter ");
		}
		// Opens g11_4 with the values 0 and 1.
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g11_4", 0, 1);
	}

	private void OnInsertAnotherCharacter()
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("OnInsertAnotherCharacter ");
		}

		CSG11_4 character = null;

		// An already open g11_4 is reused as is. Only a freshly opened one gets InitUI(0L), so
		// existing input in the window is kept.
		if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g11_4"))
		{
			character = (CSG11_4) TSingleton<UIPrefabManager>.Instance.GetUIManager("g11_4");
		}
		else
		{
			character = (CSG11_4) TSingleton<UIPrefabManager>.Instance.UIOpen("g11_4", true);
			character.InitUI(0L);
		}

		
		if (character != null)
		{
			// Warning label 2 is set on either path whenever a window instance was obtained.
			character.SetWarningLabel(2);
		}

         
      }


	public void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
	{
	}

	// GetPlayerInfo keys: 0 is the player's own data.
	public static class ePlayerType
	{
		public const long Mine = 0;
	}

	/// <summary>
	/// An attack or skill event of the serial battle packets on the object TO_ID, run after a
	/// delay. Only the debug log shows it.
	/// </summary>
	public class BattleEvent
	{
		/// <summary>
		/// Set from GlobalVar slot 17 before the instance is passed to LeanTween.delayedCall; the
		/// delayed methods only read it.
		/// </summary>
		public long TO_ID;

		public void BattleEvent_Attack()
		{
			if (CSUtils.IsDebug())
				Debug.Log("BattleEvent_Attack : " + TO_ID);
		}

		public void BattleEvent_USESKill()
		{
			if (CSUtils.IsDebug())
				Debug.Log("BattleEvent_USESKill : " + TO_ID);
		}
	}
}
