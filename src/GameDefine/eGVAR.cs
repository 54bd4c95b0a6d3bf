/*
 * Two members, UserVar_RestForNoticeStart and UserVar_RestForNoticeEnd, valued 0 and 1.
 */
namespace GameDefine
{
	public enum eGVAR
	{
		UserVar_RestForNoticeStart,
		UserVar_RestForNoticeEnd
	}
}
