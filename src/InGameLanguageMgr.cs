/*
 * Rewrites the pause, retry and bulb dialog texts in English, Korean or Chinese, picked by the
 * value UserData.GetUserLanguage returns. Start does nothing, so the texts change only when
 * LanguagemgrChange is called, and any other language value leaves every label as it is. Each
 * language method writes TextList slots 0 to 14 and clears NguiTextList slot 0, so the inspector
 * arrays need at least 15 and 1 entries in the order the methods assume.
 */
using UnityEngine;


public class InGameLanguageMgr : MonoBehaviour {

	
	/// <summary>
	/// Unity UI labels by position: 0 pause title, 1 to 3 pause buttons, 4 to 6 bulb-loss
	/// confirmation, 7 to 11 out-of-bulbs dialog, 12 a title line, 13 and 14 left as Light Object
	/// in every language.
	/// </summary>
	public UnityEngine.UI.Text[] TextList;
	/// <summary>
	/// Only slot 0 is used, and it is emptied in every language.
	/// </summary>
	public UILabel[] NguiTextList;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void LanguagemgrChange() {
		// The stored language value is compared against the LANGUAGE enum cast to int.
		if(UserData.GetUserLanguage() == (int)LANGUAGE.ENGLISH) {
			EnglishStart();
		}
		else if(UserData.GetUserLanguage() == (int)LANGUAGE.KOREA) {
			KoreaStart();
		}
		else if(UserData.GetUserLanguage() == (int)LANGUAGE.CHINA) {
			ChinaStart();
		}
	}
	
	void EnglishStart() {
		TextList[0].text = "P A U S E";
		TextList[1].text = "Retry";
		TextList[2].text = "Back";
		TextList[3].text = "Home";
		TextList[4].text = "Lose one bulb, Are you sure?";
		TextList[5].text = "Yes";
		TextList[6].text = "No";
		TextList[7].text = "Buy bulbs, or watch a video ad to get them for free";
		TextList[8].text = "No more bulbs.";
		TextList[9].text = "Retry?";
		TextList[10].text = "Retry";
		TextList[11].text = "Home";
		TextList[12].text = "jewelry without luster";
		TextList[13].text = "Light Object";
		TextList[14].text = "Light Object"; 
		NguiTextList[0].text = string.Empty;
	}
	
	void KoreaStart() {
		TextList[0].text = "일 시 정 지";
		TextList[1].text = "재시작";
		TextList[2].text = "돌아가기";
		TextList[3].text = "나가기";
		TextList[4].text = "전구를 하나 잃게 됩니다.계속하시겠습니까?";
		TextList[5].text = "예";
		TextList[6].text = "아니오";
		TextList[7].text = "전구를 구매하거나 동영상 광고를 시청해 무료로 지급받으세요";
		TextList[8].text = "전구가 부족합니다.";
		TextList[9].text = "재시작?";
		TextList[10].text = "재시작";
		TextList[11].text = "나가기";
		TextList[12].text = "빛을 잃은 보석";
		TextList[13].text = "Light Object";
		TextList[14].text = "Light Object"; 
		NguiTextList[0].text = string.Empty;
	}
	
	void ChinaStart() {
		TextList[0].text = "暫 停";
		TextList[1].text = "重試";
		TextList[2].text = "后退";
		TextList[3].text = "出去";
		TextList[4].text = "您失去一個燈泡, 要繼續進行嗎?";
		TextList[5].text = "是";
		TextList[6].text = "不是";
		TextList[7].text = "購買燈泡或觀看影片廣告免費獲得";
		TextList[8].text = "沒有更多的燈泡";
		TextList[9].text = "重試?";
		TextList[10].text = "重試";
		TextList[11].text = "出去";
		TextList[12].text = "失去光彩的寶石";
		TextList[13].text = "Light Object";
		TextList[14].text = "Light Object"; 
		NguiTextList[0].text = string.Empty;
	}
}
