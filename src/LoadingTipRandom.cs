/*
 * Shows one random loading tip by filling a six-slot string table and writing a randomly picked
 * entry into the Text component on Loading_Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTipRandom : MonoBehaviour {
    public GameObject Loading_Text;
    private string[] LoadingString_Text = new string[6];


    void Start () {
    }
	
    public void LodaingTipTextRandomStart(){
        LoadingString_Text [0] = "光の使徒の生命力に限りがありますので、むやみなタッチはよくありません。";
        LoadingString_Text [1] = "隠された仕掛けを使うためには、その周囲を照らさなくてはなりません。";
        LoadingString_Text [2] = "動画広告を視聴するとスターポイントが無料でもらえます。";
        LoadingString_Text [3] = "スターポイントをつかってショップでいろいろな色の光の使徒を購入してみてください。";
        LoadingString_Text [4] = "電球は15分に1個づつ支給されます。ショップで追加購入も可能です。";
        LoadingString_Text [5] = "ステージのランタンを全て灯すとスターポントが支給されます。";

      
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // 5; Loading_Text must carry a Text component.
        Loading_Text.GetComponent<Text>().text = LoadingString_Text[(Random.Range(0,LoadingString_Text.Length))];
   
    }
}
