using UnityEngine;
using System;

/// <summary>
/// 유저
/// </summary>
public class CUser {
	public long						lUserSeq;						// 유저UID
	public string					strID = string.Empty;			// 아이디
	public string					strPassword = string.Empty;		// 패스워드
	public short					sGroupIdx;						// 그룹 인덱스
	public DateTime					dtAccessDate = new DateTime(2015,1,1);	// 마지막 접근 시간
	public bool						bTermsFlag;						// 약관동의
	public bool						bWithdraw;						// 탈퇴
	public bool						bUserBlock;						// 차단
	public bool						bNewAccount;					// 신규 계정

	public CUserInfo				pUserInfo;						// 유저정보
	/// <summary>
	/// none is the first member, so a new user's friend type defaults to none.
	/// </summary>
	public enum e_FriendType {	none,	list,	play,	illusion	}
	public e_FriendType				eFriendType;					// 친구 타입

	public bool						bSetUserSeq;					// SetUserSeq
	public bool						bDetailInfo;					// 자세한 친구 정보

	/// <summary>
	/// pUserInfo is created here, so a freshly built user never has a null profile.
	/// </summary>
	public CUser() {
		pUserInfo = new CUserInfo();
	}

	//-------------------------------------------------------------------------------------------------------
	public void OnDestroy() {
	}
}
