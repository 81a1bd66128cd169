using System;


namespace SNetwork
{
	// The protocol numbers of the C2P packets under Assets/Scripts/Network/PacketStructure, by the names those
	// packets use. The numbers are the ones of Packet_C2P.Protocol (_Scripts/Proto/C2P.cs).
	public enum EPacketProtocol : ushort
	{
		P2C_RESULT_INVITE = (ushort)Packet_C2P.Protocol.P2C_ResultInvite,	// 4029
		C2P_REQUEST_SEND_MAIL = (ushort)Packet_C2P.Protocol.C2P_RequestSendMail,	// 4032
		P2C_RESULT_SEND_MAIL = (ushort)Packet_C2P.Protocol.P2C_ResultSendMail,	// 4033
		C2P_REQUEST_GET_STAGE_INFO = (ushort)Packet_C2P.Protocol.C2P_RequestGetStageInfo,	// 4036
		P2C_RESULT_GET_STAGE_INFO = (ushort)Packet_C2P.Protocol.P2C_ResultGetStageInfo,	// 4037
		C2P_REQUEST_BILLING_FENRETO = (ushort)Packet_C2P.Protocol.C2P_RequestBillingFenreto,	// 4038
		P2C_RESULT_BILLING_FENRETO = (ushort)Packet_C2P.Protocol.P2C_ResultBillingFenreto,	// 4039
		C2P_REQUEST_VERIFY_BILLING_FENRETO = (ushort)Packet_C2P.Protocol.C2P_RequestVerifyBillingFenreto,	// 4040
		P2C_RESULT_VERIFY_BILLING_FENRETO = (ushort)Packet_C2P.Protocol.P2C_ResultVerifyBillingFenreto,	// 4041
		C2P_REQUEST_GET_MAIL_LIST = (ushort)Packet_C2P.Protocol.C2P_RequestGetMailList,	// 4044
		P2C_RESULT_GET_MAIL_LIST = (ushort)Packet_C2P.Protocol.P2C_ResultGetMailList,	// 4045
		C2P_REQUEST_ROULETTE_EVENT = (ushort)Packet_C2P.Protocol.C2P_RequestRouletteEvent,	// 4046
		P2C_RESULT_ROULETTE_EVENT = (ushort)Packet_C2P.Protocol.P2C_ResultRouletteEvent,	// 4047
		C2P_REPORT_UPGRADE_EQUIP = (ushort)Packet_C2P.Protocol.C2P_ReportUpgradeEquip,	// 4048
		P2C_RESULT_UPGRADE_EQUIP = (ushort)Packet_C2P.Protocol.P2C_ResultUpgradeEquip,	// 4049
		C2P_REPORT_UPGRADE_PET = (ushort)Packet_C2P.Protocol.C2P_ReportUpgradePet,	// 4050
		P2C_RESULT_UPGRADE_PET = (ushort)Packet_C2P.Protocol.P2C_ResultUpgradePet,	// 4051
		C2P_REPORT_PUSH_MESSAGE = (ushort)Packet_C2P.Protocol.C2P_ReportPushMessage,	// 4052
		P2C_RESULT_PUSH_MESSAGE = (ushort)Packet_C2P.Protocol.P2C_ResultPushMessage,	// 4053
		C2P_REPORT_ACHIEVEMENT = (ushort)Packet_C2P.Protocol.C2P_ReportAchievement,	// 4054
		C2P_REPORT_REVIEW = (ushort)Packet_C2P.Protocol.C2P_ReportReview,	// 4058
		P2C_RESULT_REVIEW = (ushort)Packet_C2P.Protocol.P2C_ResultReview,	// 4059
		C2P_REPORT_TUTORIAL = (ushort)Packet_C2P.Protocol.C2P_ReportTutorial,	// 4060
		P2C_RESULT_TUTORIAL = (ushort)Packet_C2P.Protocol.P2C_ResultTutorial,	// 4061
		P2C_REPORT_EVENT_LIST = (ushort)Packet_C2P.Protocol.P2C_ReportEventList,	// 4062
		P2C_REPORT_SALE_LIST = (ushort)Packet_C2P.Protocol.P2C_ReportSaleList,	// 4063
		C2P_REPORT_LANGUAGE_CODE = (ushort)Packet_C2P.Protocol.C2P_ReportLanguageCode,	// 4064
		C2P_REQUEST_GET_RANK_LIST = (ushort)Packet_C2P.Protocol.C2P_RequestGetRankList,	// 4065
		P2C_RESULT_GET_RANK_LIST = (ushort)Packet_C2P.Protocol.P2C_ResultGetRankList,	// 4066
		C2P_REQUEST_GET_FRIEND_RANK_LIST = (ushort)Packet_C2P.Protocol.C2P_RequestGetFriendRankList,	// 4067
		P2C_RESULT_GET_FRIEND_RANK_LIST = (ushort)Packet_C2P.Protocol.P2C_ResultGetFriendRankList,	// 4068
		C2P_REQUEST_GET_DETAIL_RANK_INFO = (ushort)Packet_C2P.Protocol.C2P_RequestGetDetailRankInfo,	// 4071
		C2P_REQUEST_WEEK_EQUIP_INFO = (ushort)Packet_C2P.Protocol.C2P_RequestWeekEquipInfo,	// 4086
		P2C_RESULT_WEEK_EQUIP_INFO = (ushort)Packet_C2P.Protocol.P2C_ResultWeekEquipInfo,	// 4087
		C2P_REQUEST_GET_TEMP_RANK_INFO = (ushort)Packet_C2P.Protocol.C2P_RequestGetTempRankInfo,	// 4088
		P2C_RESULT_GET_TEMP_RANK_INFO = (ushort)Packet_C2P.Protocol.P2C_ResultGetTempRankInfo,	// 4089
	}
}
