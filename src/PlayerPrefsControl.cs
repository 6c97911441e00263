using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds all story flags in memory, keyed by name. The only values read from PlayerPrefs are SFX
/// and Vibration.
/// </summary>
public class PlayerPrefsControl : MonoBehaviour
{
    public static PlayerPrefsControl me;

    //실제 DB화
    public Dictionary<string, int> dictionaryVariables;

    void Awake()
    {
        me = this;

        // Any key used by GetVars or SetVars must be listed here. Unknown keys only log a message:
        // a read returns 0 and a write is dropped.
        dictionaryVariables = new Dictionary<string, int>
        {

            //가르침 땜에
            { "EmergencyCall", 0 },
            //가르침 땜에
            { "DeveloperCall", 0 },

            { "MainLock", 0 },

            { "MotherFirstMessage", 0 },
            { "TeacherFirstMessage", 0 },

            //선택지
            { "FirstCallFromMan", 0 },

            //튜토리얼
            { "TutorialAfterToDoInstall", 0 },
            { "TutorialAfterToDoInstall2", 0 },
            { "TutorialAfterToDoInstall3", 0 },

            //기본이 7개 나머지게 1을 부여하여 시뮬레이션한다.
            { "InstalledApps", 7 },

            { "ToDoInstalled", 0 },
            { "ToDoIndex", 0 },

            { "FacebookInstalled", 0 },
            { "FacebookIndex", 0 },

            { "LawInstalled", 0 },
            { "LawIndex", 0 },

            { "TwitterInstalled", 0 },
            { "TwitterIndex", 0 },

            //세이브파일 돼서 늙은 개 병원 수정을 위해 넣은 코드.
            //0이면 업데이트를 해야 함. 1은 업데이트 안해도 됨.
            { "ToDoTutorialOver", 0 },

            { "ProfileOfDickie", 0 },
            { "ProfileOfDickie2", 0 },
            { "ProfileOfDickie3", 0 },

            //선택지 하나라서
            { "SecondCallFromMan", 0 },

            //로이어 안깔고 화방 가도 걸려오는 전화
            { "SMSAfterLawDown", 0 },

            //앱싹 보면 걸려오는 전화
            { "LawAppClicked", 0 },

            { "TerrorEvidence", 0 },
            { "SMSForLocation", 0 },
            { "SMSForEmma", 0 },

            { "GmailClicked", 0 },
            { "TeleClicked", 0 },
            { "SMSForApps", 0 },

            //허들업라이징 여부와 상관 없이 리오트 증거가 완성되면 별개로 메시지가 온다.
            { "SMSForRiot", 0 },

            { "SMSForGathering", 0 },
            { "SMSForNumber", 0 },

            { "SMSForPartyNComment", 0 },
            { "PartyFound", 0 },
            { "CommentFound", 0 },

            //11번을 눌러버려서 1410 절차를 넘었다는 증거(1408 실수로 누름)
            { "TooManyXInWhoIsDickie", 0 },
            //그냥 숨김
            { "TooManyXInTerror", 0 },

            //선택지 없음
            { "EndingCallFromMan", 0 },

            { "MargeFirstCall", 0 },
            //포장관 조심하라는 전화 받았다는 증거
            { "MargeCautionManCall", 0 },

            //병원에서
            { "FatherFirstSMS", 0 },
            { "FatherCall", 0 },
            { "FirstCallFromMother", 0 },
            { "MotherOneMessage", 0 },

            { "SMSForPrivatePic", 0 },
            { "WhatIsPrivatePicPass", 0 },
            { "WhatIsNumber", 0 },
            { "WhatIsGathering", 0 },

            //FB 성패
            { "FBLogin", 0 },
            { "EmailFound", 0 },
            { "PassCodeFound", 0 },

            //FB힌트
            { "FBHintShown", 0 },

            //FromMan_ForGathering
            { "GatheringCallFromMan", 0 },

            //ToFriends
            { "GatheringCallToFriends", 0 },

            //EndingCall
            { "Ending3CallFromMan", 0 },
            { "Ending4CallFromMan", 0 },
            { "EndingAllFromMan", 0 },
            { "ManIsOnThePhoneForEnding", 0 },

            //삼끝
            { "EndingCallFromManForButton", 0 },

            //엔딩1 엔딩2
            { "EndingForNothing", 0 },

            //비행기 모드
            { "Airplane", 0 },
            { "Bluetooth", 0 },
            { "Location", 0 },

            //BGM
            { "SFX", PlayerPrefs.GetInt("SFX", 1) },
            { "Vibration", PlayerPrefs.GetInt("Vibration", 1) },

            //Stanley
            { "Stanley", 0 },

            //TooManySub
            { "SMSFromManFor5Times", 0 },
            { "SMSFromManFor20Times", 0 },
            { "SMSFromManFor50Times", 0 },

            //트위터
            { "TwitterNoti", 0 },
            { "SMSForTwitter", 0 },
            { "TwitterLogin", 0 },
            { "IDFound", 0 },
            { "TwitterPassCodeFound", 0 },
            { "TwitterReseted", 0 },
            { "SMSAfterTwitter", 0 },
            { "TwitterHintShown", 0 },
            { "TwitterResetButtonShown", 0 },

            //TimelineOut 저장 오류
            { "BluetoothConnectCall", 0 },

            //BGM을 위해
            { "IndexOfBGM", 0 },

            //블루투스 그라데이션 삽입하는 민 파트
            { "PartitionInit", 0 },

            { "SMSForGandi", 0 },

            //10초 만에 새로고침 버튼을 누를 경우 이벤트 발생
            { "FastManCall", 0 }
        };
    }

    public int GetVars(string mKey)
    {
        // A missing key returns 0, the same as a flag that was never set, so a mistyped key name
        // goes unnoticed except in the log.
        if (dictionaryVariables.TryGetValue(mKey, out int mValue))
        {
            return mValue;
        }
        else
        {
            Debug.Log("Can't get variable int from " + mKey);
            return 0;
        }
    }

    public void SetVars(string mKey, int mNum)
    {
        // SetVars only updates keys that already exist; it never adds new ones.
        if (dictionaryVariables.ContainsKey(mKey))
        {
            dictionaryVariables[mKey] = mNum;
        }
        else
        {
            Debug.Log("Can't update var in the key " + mKey);
        }
    }

    
}
