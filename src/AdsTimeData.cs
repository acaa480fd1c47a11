/*
 * Runs a minute-and-second countdown that controls an ads-enabled flag, ticks once per second, and
 * carries over between app runs. Setting resets the countdown and saves it, while TimeStart only
 * loads it; both then wait two seconds before TimerUpdate starts calling the static UpdateTime
 * every second. The remaining time lives in the static NowMin and NowSec, but the flags are read
 * and written through Instance, so the static methods act on whichever object Awake last
 * registered. The countdown and a UTC timestamp are saved to PlayerPrefs as JSON, and LoadTimeData
 * uses AdsSumTime to subtract the time spent away.
 */
using UnityEngine; 
using System.Collections;
using System;

public class AdsTimeData : MonoBehaviour
{ 
    static AdsNowTime NowTimes = new AdsNowTime();
    public int coinmaxs = 1;
    static AdsTimeData _userTimedata;
    public float NowTime;
    private bool isOne = false;
    public int maxCoin;
    static int NowMin;
    static int NowSec;
    public bool delayTime = false;
    public bool isAdsPlayEnabled;
    /// <summary>
    /// Holds the saved state; LoadTimeData replaces it wholesale with the object it parses.
    /// </summary>
    public U_AdsTimeData _Adstimedata = new U_AdsTimeData();
    

    /// <summary>
    /// JSON shape stored under the SaveAdsTimeData key; the six date fields hold the UTC moment of
    /// the save.
    /// </summary>
    [System.Serializable]
    public class U_AdsTimeData
    {
        public int saveNowMin;
        public int saveNowSec;
        public int saveYear;
        public int saveMonth;
        public int saveDay;
        public int saveHour;
        public int saveMin;
        public int saveSec;
        public bool saveisAdsPlayEnabled;
        public int savemaxCoin;
    }


    public static AdsTimeData Instance
    {
        get
        {
            if (_userTimedata == null)
            {
                _userTimedata = new AdsTimeData();
            }
            return _userTimedata;
        }
    }

    /// <summary>
    /// Registers this object so the static methods reach its fields through Instance.
    /// </summary>
    void Awake()
    {
        _userTimedata = this;
    }

     void Start()
    {
        
       
    }

    /// <summary>
    /// Resets to an enabled state with zero remaining time and saves before loading, so the load
    /// reads back what was just written and finds almost no time away.
    /// </summary>
    public void Setting()
    {
        Debug.Log("광고시간 첫셍팅");
        isAdsPlayEnabled = true;
        maxCoin = 1; 
        NowMin = 0;
        NowSec = 0;
        SetSaveTimeData();
        LoadTimeData();
        Invoke("TimeDelay", 2f);
    }

    public void TimeStart()
    {
        Debug.Log("2");
        LoadTimeData();
        Invoke("TimeDelay", 2f);
    }

    /// <summary>
    /// Each pass starts a new coroutine after one second instead of looping; ticks do nothing until
    /// TimeDelay sets delayTime.
    /// </summary>
    IEnumerator TimerUpdate()
    {
        if (delayTime == true)
        {
            UpdateTime();
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(TimerUpdate());

    }

    void TimeDelay()
    {
        delayTime = true;

        StartCoroutine(TimerUpdate());
    }

    /// <summary>
    /// Counts down one second per call, borrowing from minutes: 1:00 becomes 0:59 in the same call,
    /// so only a 0:00 state reaches the inner check. At 0:00 with maxCoin 0 the timer restarts at
    /// 14:59 and maxCoin becomes 1; with maxCoin 1 it stays at 0:00 and enables ads.
    /// </summary>
    public static void UpdateTime()
    {
        if (NowSec <= 0)
        {
            if (NowMin > 0)
            {
                NowMin --; 
                NowSec = 59;
            }
            if (NowMin == 0 && NowSec==0)
            { 
                if (Instance.maxCoin == 0)
                {
                    Instance.maxCoin = 1;
                    NowMin = 14;
                    NowSec = 59;
                }
                else if(Instance.maxCoin ==1)
                {
                    Instance.isAdsPlayEnabled = true;
                }
            }
             
        }
        else if(NowSec>0)
        {
            NowSec--;
        }
    }

    /// <summary>
    /// Pads each part to two digits, so 5 minutes 7 seconds gives "05:07"; values of 100 or more
    /// are not cut.
    /// </summary>
    public static string GetTime()
    {
        string MM = NowMin.ToString();
        string SS = NowSec.ToString();

        if (NowMin < 10)
            MM = "0" + NowMin.ToString();
         if (NowSec < 10)
            SS = "0" + NowSec.ToString();

        return MM + ":" + SS;
    }
     

    void OnApplicationQuit()
    {
        SetSaveTimeData();
    }
    /// <summary>
    /// Records the remaining countdown with the current UTC time so the next load can measure the
    /// time away.
    /// </summary>
    void SetSaveTimeData()
    {
        
        _Adstimedata.saveNowMin = NowMin;//nowprogress

        _Adstimedata.saveNowSec = NowSec;//nowprogress

        _Adstimedata.saveYear =System.DateTime.UtcNow.Year;

        _Adstimedata.saveMonth = System.DateTime.UtcNow.Month;

        _Adstimedata.saveDay = System.DateTime.UtcNow.Day;

        _Adstimedata.saveHour=System.DateTime.UtcNow.Hour;

        _Adstimedata.saveMin = System.DateTime.UtcNow.Minute;

        _Adstimedata.saveSec= System.DateTime.UtcNow.Second;

        _Adstimedata.saveisAdsPlayEnabled= isAdsPlayEnabled;

        _Adstimedata.savemaxCoin= maxCoin;

        SaveTimeData();
    }
    void SaveTimeData()
    { 
        PlayerPrefs.SetString("SaveAdsTimeData", JsonUtility.ToJson(_Adstimedata));
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Missing or unparsable data returns without changing the current state.
    /// </summary>
    void LoadTimeData()
    {
        Debug.Log("광고시간로직 로드");
        string _msg = PlayerPrefs.GetString("SaveAdsTimeData");

        if (!string.IsNullOrEmpty(_msg) && _msg.Length > 0)
        {
            Debug.Log("데이터 있음");
            U_AdsTimeData loaded = null;
            try
            {
                loaded = JsonUtility.FromJson<U_AdsTimeData>(_msg);
            }
            catch (Exception)
            {
                loaded = null;
            }
            if (loaded == null)
            {
                return;
            }

            _Adstimedata = loaded;

            isAdsPlayEnabled = _Adstimedata.saveisAdsPlayEnabled;

            maxCoin = _Adstimedata.savemaxCoin;

            NowMin = _Adstimedata.saveNowMin;

            NowSec = _Adstimedata.saveNowSec;

            NowTimes.Year = _Adstimedata.saveYear;
            NowTimes.Month = _Adstimedata.saveMonth;
            NowTimes.Day = _Adstimedata.saveDay;
            NowTimes.Hour = _Adstimedata.saveHour;
            NowTimes.Min = _Adstimedata.saveMin;
            NowTimes.Sec = _Adstimedata.saveSec;

            // The time away is the difference of the saved UTC moment and now.
            TimeSpan away = DateTime.UtcNow - new DateTime(NowTimes.Year, NowTimes.Month, NowTimes.Day, NowTimes.Hour, NowTimes.Min, NowTimes.Sec, DateTimeKind.Utc);

            // Only days through seconds are passed, so the year and month arguments are zero.
            AdsSumTime(0, 0, away.Days, away.Hours, away.Minutes, away.Seconds);



        }
    }
    /// <summary>
    /// Subtracts a time away from the remaining countdown. With 10:20 left and 3 min 30 s away, 210
    /// s is less than 620 s, so minutes drop by 3 % 15 to 7, then seconds borrow to 80 - 30 = 50,
    /// minutes fall to 6, and 6:50 remains.
    /// </summary>
    static void AdsSumTime(int Year, int Month, int Day, int Hour, int Min, int Sec)
    {
        Debug.Log("불러오기 성공");
        // Total minutes away; a day counts as 1440.
        int indexMin = Year * 525600 + Month * 43200 + Day * 1440 + Hour * 60 + Min;

        // If the time away covers the remaining time, the cooldown is over.
        if (indexMin * 60 + Sec >= NowMin * 60 + NowSec)
        {
            NowMin = 0;
            NowSec = 0;
            Instance.isAdsPlayEnabled = true;
        }
        else
        {
            // Minutes are reduced by the minutes away modulo 15, with 15 added first when the
            // countdown holds fewer minutes than that.
            int mCoinMil = indexMin % 15;

            if (NowMin >= mCoinMil)
            {
                NowMin = NowMin - mCoinMil;
            }
            else
            {
                NowMin += 15;
                NowMin = NowMin - mCoinMil;
            }

            if (NowSec >= Sec)
            {
                NowSec = NowSec - Sec;
            }
            else
            {
                // Seconds borrow one minute, wrapping an empty minute count to 14.
                NowSec += 60;
                NowSec = NowSec - Sec;
                if (NowMin > 0)
                {
                    NowMin--;
                }
                else
                {
                    NowMin = 14;
                }
            } 
        }
    }



 }
