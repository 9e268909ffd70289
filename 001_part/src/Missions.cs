/*
 * Fills a mission briefing panel: when the component starts it picks a mission number from saved
 * player preferences and writes a localized title and description into two NGUI labels. Start
 * reads the integer GAME_TYPE key to decide which saved integer supplies the number, and uses 999
 * for any other game type. Set_Mission stores that number in _mission, then picks the text by the
 * saved LANGUAGE string. There are Korean, Japanese, Russian and German blocks, plus a final
 * English block for every other value. The two button handlers later turn the stored number into a
 * scene name and forward it through Unity's SendMessage, so they depend on Start having run first.
 */
using UnityEngine;

/// <summary>
/// As a MonoBehaviour, Unity calls Start once for an enabled component before its first frame
/// update. The title and content labels must be assigned in the inspector before that, because
/// Set_Mission writes their text directly.
/// </summary>
public class Missions : MonoBehaviour
{
    /// <summary>
    /// Holds the mission number chosen in Start and read by MissionButton_Close. Values 0 to 24 are
    /// story missions and 999 is the free-mode value. Because the field is public it can be set in
    /// the inspector, but Start overwrites it, so an inspector value only matters if
    /// MissionButton_Close runs before Start.
    /// </summary>
    public int _mission;
    /// <summary>
    /// The briefing targets: title receives the short heading and content the longer description.
    /// Some Korean and English strings carry NGUI colour markup such as [ffaa00]...[-], which an
    /// NGUI label renders as coloured spans when its encoding option is enabled.
    /// </summary>
    public UILabel content, title;
    public UISprite img_content;

    /// <summary>
    /// Picks where the mission number comes from based on GAME_TYPE. Value 0 reads MISSION, value 1
    /// reads OPEN_MISSION, and any other value, such as 2 or -1, falls to the free-mode number 999.
    /// </summary>
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key. So when no GAME_TYPE has been saved this
        // branch is taken, and if MISSION is also unset the tutorial briefing, mission 0, is
        // shown.
        if (PlayerPrefs.GetInt("GAME_TYPE") == 0)
        {
            // The saved value is passed on without a range check. A number outside 0 to 24 that is
            // not 999 matches no branch in Set_Mission, so the labels keep whatever text they
            // already had, while _mission still records the number.
            Set_Mission(PlayerPrefs.GetInt("MISSION"));
        }
        else if (PlayerPrefs.GetInt("GAME_TYPE") == 1)
        {
            // Example: GAME_TYPE 1 with OPEN_MISSION 11 loads the deer-hunting briefing here, and
            // MissionButton_Close later sends "Scene 3" for it.
            Set_Mission(PlayerPrefs.GetInt("OPEN_MISSION"));
        }
        else
        {
            // Every language block has text for 999. MissionButton_Close has no branch for it,
            // though, so closing a free-mode briefing sends no scene message.
            Set_Mission(999);
        }
    }

    /// <summary>
    /// Records the mission number, then picks one language block by comparing the saved LANGUAGE
    /// string with enum names. Inside that block an if/else chain on the mission number sets both
    /// labels. All five language blocks handle the same 26 values, 0 through 24 and 999, so a new
    /// mission or language needs a branch in every block to stay consistent.
    /// </summary>
    void Set_Mission(int mission)
    {
        // The number is stored before any text lookup, so MissionButton_Close sees it even when no
        // text branch matches.
        _mission = mission;

        // The saved string must exactly match an enum member name such as "Korean" or "German".
        // The C# == comparison on strings is ordinal and case-sensitive, so a stored "korean"
        // falls through to the English block.
        string _language = PlayerPrefs.GetString("LANGUAGE");
		// Logs the raw stored value to the Unity console, which shows which string drove the block
		// choice below.
		Debug.Log ("language: " + _language);

        // SystemLanguage.Korean.ToString() yields the member name "Korean", so this block runs
        // only when exactly that word was saved.
        if (_language == SystemLanguage.Korean.ToString())
        {
            // The Korean block highlights phrases with NGUI colour tags: [ffaa00]...[-] around the
            // goal sentences and [ff0000]...[-], sometimes written with capital hex digits, around
            // warnings and key story points.
            if (mission == 0) // 튜토리얼
            {
                // Each language block holds its own copy of every title, so editing a heading here
                // changes only the Korean version.
                title.text = "튜토리얼";
                // A \n inside these strings forces a line break in the label; any other wrapping
                // depends on the label's own width settings.
                content.text = "[ffaa00]카메라 조작법[-]과 [ffaa00]늑대의 이동,공격,사냥 방법[-]을 배워라.";
            }
            else if (mission == 1)
            {
                // Mission 1 is sent to "Scene 1" by MissionButton_Close, together with most later
                // combat and hunting missions.
                title.text = "자신을 보호하라";
                content.text = "[ff0000]사악한 늑대무리들[-]에게 쫓기던 나에게 나타난 [ff0000]위대하고 용감한 늑대 우두머리와 무리들.[-] \n[ffaa00]그들이 싸우는 동안 자신을 지켜라.[-]";
            }
            else if (mission == 2)
            {
                title.text = "실력검증";
                // The count in the goal, three rabbits, appears in each language's text for
                // mission 2 and has to be kept in step if it changes; MissionButton_Close maps
                // mission 2 to "Scene 2".
                content.text = "늑대무리에 들어가기 위해서는 사냥실력을 검증받아야 한다. \n[ffaa00]토끼 3마리를 사냥해라.[-]";
            }
            else if (mission == 3)
            {
                title.text = "실력검증2";
                // Mission 3 is one of the four missions that MissionButton_Close sends to "Scene
                // 3", with 6, 9 and 11.
                content.text = "늑대무리에 들어가기 위한 [ff0000]두번째 시험은 용감함[-]이다. \n사악한 늑대무리의 구역에서 [ffaa00]사악한 늑대들과 싸워서 이겨야한다.[-]";
            }
            else if (mission == 4)
            {
                title.text = "사냥지역확인";
                // Mission 4 shares "Scene 2" with missions 2, 5, 13, 16, 20 and 22 in
                // MissionButton_Close.
                content.text = "늑대무리에 합류하게 되었다. 이제는 늑대무리가 [ff0000]사냥하는 지역[-]을 확인하라. \n[ffaa00]안내하는 늑대를 따라가면 쉽게 찾을 수 있다.[-]";
            }
            else if (mission == 5)
            {
                title.text = "단체사냥";
                // The three sheep in this goal are repeated in every language's mission 5 text.
                content.text = "늑대무리의 일원으로 [ff0000]동료 늑대들과 같이 사냥하는 법[-]을 배워야 한다. \n먹음직스러운 [ffaa00]솜털양 3마리를 동료 늑대들과 같이 사냥해라.[-]";
            }
            else if (mission == 6)
            {
                title.text = "늑대의 꿈";
                // Mission 6 is the first dream mission and, like mission 3, goes to "Scene 3" on
                // close.
                content.text = "지금 악몽을 꾸고 있다. \n꿈속에서 늑대가 아닌 한마리의 [ff0000]작은 토끼[-]가 되었다.\n[ffaa00]포식자들로 부터 살아남아라.[-]";
            }
            else if (mission == 7)
            {
                title.text = "멧돼지사냥";
                // The goal of eight boars appears as the digit 8 in the Korean, Japanese, Russian,
                // German and English texts for mission 7.
                content.text = "많은 수의 늑대식구들이 병에 걸려 쓰러졌다. \n때마침 사냥구역에 영양가 높은 멧돼지떼가 출현했으니 [FF0000]멧돼지보스[-]를 피해서 [ffaa00]멧돼지 8마리[-]를 사냥하자.";
            }
            else if (mission == 8)
            {
                title.text = "멧돼지 보스";
                content.text = "멧돼지들의 죽음에 분노한 멧돼지 보스가 [ff0000]늑대 우두머리[-]와 싸우고 있다. 늑대 우루머리를 도와서 [ffaa00]멧돼지보스를 물리쳐라.[-]";
            }
            else if (mission == 9)
            {
                title.text = "마술버섯";
                content.text = "멧돼지 보스와의 싸움으로 늑대들이 많이 다쳤다. \n사악한 늑대무리 구역의 어딘가에는 치료에 탁월한 [ffaa00]마법의 버섯이 있으니 찾도록하자.[-]";
            }
            else if (mission == 10)
            {
                title.text = "기린 사냥";
                // Mission 10 asks for three giraffes in each language, and MissionButton_Close
                // sends "Scene 1" for it.
                content.text = "[ff0000]오늘은 쉬운 사냥이 될것 같다.[-] \n사냥터 근처에 기린 무리가 식사중이라고 한다. \n[ffaa00]기린 3마리를 깔끔하게 사냥하자.[-]";
            }
            else if (mission == 11)
            {
                title.text = "사슴 사냥";
                // Mission 11 is the last of the "Scene 3" missions in MissionButton_Close.
                content.text = "[ff0000]파이터 기린[-]에게 피해를 입었다.  \n이번 사냥감은 도망속도가 빠르기는 하지만 공격하지 않는 사슴을 사냥하기로 했다. \n[ffaa00]사슴 3마리를 사냥하자.[-] 단 우리 사냥구역이 아니므로 사악한 늑대들을 조심하자.";
            }
            else if (mission == 12)
            {
                title.text = "사악한 늑대무리";
                content.text = "사악한 늑대무리에게 습격을 받은 [FF0000]우리 늑대들[-]이 위험에 빠져있다. \n동료들과 함께 싸워 [ffaa00]모든 사악한 늑대 무리를 처리하자.[-]";
            }
            else if (mission == 13)
            {
                title.text = "동물 사냥";
                // The goal of ten animals of any kind is written as 10 in every language version
                // of mission 13, which closes to "Scene 2".
                content.text = " 사악한 늑대무리들과의 [FF0000]싸움으로 지친 늑대식구들[-]에게 다양한 먹잇감을 가져다 주자. \n[ffaa00]종류에 상관없이 10마리를 사냥하자.[-]";
            }
            else if (mission == 14)
            {
                title.text = "늑대의 꿈2";
                // Mission 14, the second dream mission, goes to "Scene 1", unlike the first dream
                // mission 6, which goes to "Scene 3".
                content.text = "몸에서 엄청난 힘이 느껴지고 하늘을 날수도 있을 것 같은 기분이 든다. \n깨고 싶지 않은 꿈을 꾸는것 같다. [ffaa00]마음껏 달리고 사냥해보자.[-]";
            }
            else if (mission == 15)
            {
                title.text = "표범 침입";
                content.text = "우리 구역에 침범한 [ff0000]포식자 표범 두마리[-]가 우리 늑대 동료들을 위협하고 있다. 늑대 동료들과 같이 [ffaa00]포식자 포범을 물리치자.[-]";
            }
            else if (mission == 16)
            {
                title.text = "동료사체";
                // Mission 16 closes to "Scene 2".
                content.text = "누군가에게 공격을 당해 죽은 동료의 사체가 있다. \n굶주림에 [ff0000]미친 여우들[-]로 부터 죽은 [ffaa00]동료의 사체를 지켜라.[-]";
            }
            else if (mission == 17)
            {
                title.text = "곰 침입";
                content.text = "우리 구역에 [ff0000]사나운 거대한 곰 한마리[-]가 나타나 늑대 동료들이 다쳤다. 늑대 동료들과 같이 [ffaa00]곰을 물리치자.[-]";
            }
            else if (mission == 18)
            {
                title.text = "코뿔소 사냥";
                content.text = "한동안 사냥에 실패하여 [ff0000]늑대동료들이 굶주림[-]에 죽어가고 있다. \n때마침 사냥구역에 꼬뿔소떼가 나타났으니 [ffaa00]꼬뿔소를 사냥해보자.[-]";
            }
            else if (mission == 19)
            {
                title.text = "재도전";
                // Mission 19 is the retry of the rhino hunt from mission 18; both map to "Scene 1"
                // in MissionButton_Close.
                content.text = "혼자서는 도저히 꼬뿔소 사냥이 불가능할것 같다. \n이번에는 내가 미끼가 되어 [ff0000]늑대보스가 공격[-]하도록해서 [ff0000]무리에서 떨어진[-] 코뿔소 한마리만 사냥을 해보자. [ffaa00]꼭 성공해야한다.[-]";
            }
            else if (mission == 20)
            {
                title.text = "쿠두 영양";
                // Mission 20 closes to "Scene 2", while mission 21, whose text refers back to this
                // hunting method, closes to "Scene 1".
                content.text = "[ff0000] 쿠두 영양[-]은 소리에 민감하고 달리기가 빠르므로 코너로 몰아서 사냥을 해야 성공할 수 있다. \n늑대 동료들과 [ffaa00]쿠두 영양 사냥을 나가자.[-]";
            }
            else if (mission == 21)
            {
                title.text = "말 사냥";
                content.text = "오늘은 늑대 동료들과의 [ff0000]단체 사냥[-]으로 때마침 우리 구역에 말 한마리가 나타났다. \n 쿠두 영양과 같은 사냥방법으로 [ffaa00]말을 사냥하자.[-]";
            }
            else if (mission == 22)
            {
                title.text = "습격";
                content.text = "사냥중에 [ff0000]사악한 늑대무리들의 습격을 받게되었다.[-] \n늑대동료들을 찾아서 같이  [ffaa00]사악한 늑대무리들을 물리치자.[-]";
            }
            else if (mission == 23)
            {
                title.text = "마지막 싸움";
                content.text = "[ff0000]사악한 늑대무리들과의 마지막 싸움이 시작되었다.[-] \n[ffaa00]모든 늑대 동료들과 함께 사악한 늑대무리의 보스를 물리치자.[-]";
            }
            else if (mission == 24)
            {
                // Mission 24 is the highest story number; after it only the free-mode value 999
                // has text.
                title.text = "최강의 적";
                content.text = "사악한 늑대무리들과의 싸움은 승리했고 많은 늑대동료들 또한 많은 피해를 입었다. 하지만 아직 숲을 차지하기위한 [ff0000]마지막 싸움[-]이 기다리고 있다. \n[ffaa00]끝까지 포기하지말고 숲을 차지하자.[-]";
            }
            else if (mission == 999)
            {
                // Free-mode text for mission 999 is set the same way as the story missions, but
                // MissionButton_Close has no scene for it.
                title.text = "자유모드";
                content.text = "다양한 동물들을 [ffaa00]만나고 사냥[-]하며 즐겨보세요. \n[ffaa00]새로운 동물들을 선택하여 플레이[-]하면 또다른 재미를 느낄 수 있습니다.";
            }
        }
        else if (_language == SystemLanguage.Japanese.ToString())
        {
            // The Japanese block covers the same mission numbers as the Korean one but uses no
            // colour tags, so its text renders in the label's default colour.
            if (mission == 0) // 튜토리얼
            {
                title.text = "チュートリアル";
                content.text = "カメラの操作方法と狼の移動、攻撃、狩りの方法を学びなさい。";
            }
            else if (mission == 1)
            {
                title.text = "自分自身を保護しろ";
                content.text = "邪悪な狼の群れに追われていた私に現れた偉大で勇敢な狼ボスとその群れ。\n彼らが戦っている間に自分自身を守れ。";
            }
            else if (mission == 2)
            {
                title.text = "実力検証";
                content.text = "狼の群れに入るためには狩りの実力を、検証を受けなければならない。\nウサギ3匹を狩れ。";
            }
            else if (mission == 3)
            {
                title.text = "実力検証2";
                content.text = "狼の群れに入るための二つ目の試験は勇敢である。\n邪悪な狼の群れの区域で、邪悪な狼と戦って勝たなければならない。";
            }
            else if (mission == 4)
            {
                title.text = "地域の確認";
                content.text = "狼の群れに入ることになった。\nこれからは狼の群れが狩りをする地域を確認しろ。\n案内する狼に沿って行けば簡単に探すことができる。";
            }
            else if (mission == 5)
            {
                title.text = "団体狩り";
                content.text = "狼の群れの一員として仲間の狼たちと一緒に狩りすることを学ばなければならない。\n美味しそうなふわふわの羊3頭を仲間の狼たちと一緒に狩りを成功させろ。";
            }
            else if (mission == 6)
            {
                title.text = "狼の夢";
                content.text = "今は悪夢を見ている。\n夢の中で狼ではなく、一匹の小さなウサギになっている。\n捕食者たちから生き残れ。";
            }
            else if (mission == 7)
            {
                title.text = "イノシシ狩り";
                content.text = "多くの狼の家族が病気にかかって倒れた。\nおりしも狩猟エリアに栄養の高いイノシシの群れが出現したので、イノシシボスの目を避けてイノシシ8匹の狩りに成功しろ。";
            }
            else if (mission == 8)
            {
                title.text = "イノシシのボス";
                content.text = "イノシシの死に怒ったイノシシのボスが狼ボスと戦っている。\n狼ボスを助けてイノシシボスをやっつけろ。";
            }
            else if (mission == 9)
            {
                title.text = "魔法のキノコ";
                content.text = "イノシシボスとの戦いで狼がたくさん負傷した。\n邪悪な狼の群れの区域のどこかには、治療に優れた魔法のキノコがあるので、捜せ。";
            }
            else if (mission == 10)
            {
                title.text = "キリン狩り";
                content.text = "今日は簡単に狩りになりそう。\n狩り場の近くにキリンの群れが食事中だという。\nキリン3匹の狩りをきれいに成功させろ。";
            }
            else if (mission == 11)
            {
                title.text = "鹿狩り";
                content.text = "ファイターキリンに被害を被った。\n今回の獲物は逃げる速度が速いが、攻撃しない鹿を狩ることにした。\n鹿3匹を狩ろう。ただし、我々の狩猟区域ではないので、邪悪な狼に気をつけよう。";
            }
            else if (mission == 12)
            {
                title.text = "邪悪な狼の群れ";
                content.text = "邪悪な狼の群れに襲われた我が狼たちが危険に陥っている。\n仲間たちと一緒に戦ってすべての邪悪な狼の群れを処理しよう。";
            }
            else if (mission == 13)
            {
                title.text = "動物狩り";
                content.text = "邪悪な狼の群れとの戦いに疲れた狼家族に様々な餌を持っていこう。\n種類に関係なく、 10匹を狩ろう。\u2028";
            }
            else if (mission == 14)
            {
                title.text = "狼の夢2";
                content.text = "体かたものすごいパワーが感じられ、空も飛べるような気がする。\n目覚めたくない夢を見ているようだ。\n思いっきり走って狩りましょう。";
            }
            else if (mission == 15)
            {
                title.text = "ヒョウの侵入";
                content.text = "私たちの区域に侵入した捕食者ヒョウ２匹が私達の狼の仲間を脅かしている。\n狼の仲間たちと一緒に捕食者であるヒョウをやっつけよう。";
            }
            else if (mission == 16)
            {
                title.text = "仲間の死体";
                content.text = "誰かに攻撃を受け、死んだ仲間の死体がある。\n飢えに狂ったキツネたちから死んだ仲間の死体を守れ。";
            }
            else if (mission == 17)
            {
                title.text = "クマの侵入";
                content.text = "私たちの区域に巨大なクマ一匹が現れ、狼の仲間たちが負傷した。\n狼の仲間たちと一緒にクマをやっつけよう。";
            }
            else if (mission == 18)
            {
                title.text = "サイ狩り";
                content.text = "しばらくの間、狩りに失敗し、狼の仲間たちが飢えに死んでいる。\nおりしも狩猟区域ににサイの群れが現れたのでサイの狩りに挑戦してみろ。";
            }
            else if (mission == 19)
            {
                title.text = "再挑戦";
                content.text = "一人では到底サイ狩りは不可能だ。\n今回は、私が餌になって狼ボスが攻撃することにして、群れから離れたサイ一匹だけ狩りをしてみよう。\n必ず成功しなければならない。";
            }
            else if (mission == 20)
            {
                title.text = "クーズー";
                content.text = "クーズーは音に敏感で、走りも速いので、コーナーに行かせて狩りをしなければ成功することができない。\n狼の仲間たちとクーズー狩りに出かけよう。";
            }
            else if (mission == 21)
            {
                title.text = "馬狩り";
                content.text = "今日は狼の仲間たちとの団体狩りで、ちょうど私たちの区域に馬が現れた。\nクーズー狩りのような方法で馬を狩りましょう。";
            }
            else if (mission == 22)
            {
                title.text = "襲撃";
                content.text = " 狩猟中に邪悪な狼の群れの襲撃を受けることになった。\n狼の仲間たちを探して邪悪な狼の群れを退けしよう。";
            }
            else if (mission == 23)
            {
                title.text = "最後の戦い";
                content.text = "邪悪な狼の群れとの最後の戦いが始まった。\nすべての狼の仲間たちと一緒に邪悪な狼の群れのボスを倒そう。";
            }
            else if (mission == 24)
            {
                title.text = "最強の敵";
                content.text = "邪悪な狼の群れとの戦いは勝利し、多くの狼の仲間たちも多くの被害を被った。\nしかし、まだ森を手に入れるための最後の戦いが待っている。\n最後まであきらめずに森を手に入れろ。";
            }
            else if (mission == 999)
            {
                // Japanese free-mode text for mission 999.
                title.text = "自由モード";
                content.text = "様々な動物たちに会い、狩りしてみましょう。\n新しい動物を選択してプレイすると、また違う楽しさを感じることができます。";
            }
        }
        else if (_language == SystemLanguage.Russian.ToString())
        {
            // The Russian block is also plain text without colour tags. Its \n breaks fall inside
            // sentences, so the strings themselves fix where each line ends rather than the label
            // width.
            if (mission == 0) // 튜토리얼
            {
                title.text = "Туториал";
                content.text = "Учись работать фотокамерой, а также научись, как \nдвигаться, нападать и охотиться.";
            }
            else if (mission == 1)
            {
                title.text = "Защити себя";
                content.text = "Пред мной появилась волчья стая и её великий и\n смелый вождь. Защити себя во время битвы.";
            }
            else if (mission == 2)
            {
                title.text = "Проверка способности";
                content.text = "чтобы стать членом волчьей стаи, \nспособность охоты должна быть проверена. Поймай 3 зайчика.";
            }
            else if (mission == 3)
            {
                title.text = "Проверка способности2";
                content.text = "2-е испытание на храбрость. Победи в \nбою со злыми волками в зоне злых волков.";
            }
            else if (mission == 4)
            {
                title.text = "Проверка местности";
                content.text = "Был присоединен к волчьей стаи. Теперь \nпроверь охочую местность. Можно легко найти, если пойти за \nпроводящим волком.";
            }
            else if (mission == 5)
            {
                title.text = "Групповая охота";
                content.text = "Научись охотиться в команде как \nчлен стаи волков. Лови 3 аппетитных пушистых овец в команде.";
            }
            else if (mission == 6)
            {
                title.text = "Сон волка";
                content.text = "Ему сниться кошмар. Во сне стал маленьким \nкроликом, а ни волком. Вживись от хищников.";
            }
            else if (mission == 7)
            {
                title.text = "Охота на кабанов";
                content.text = "семейство большого количества волков \nзаболело. Как раз появилась стая питательных кабанов в зоне \nохоты, поймай 8 кабанов, избегая вождя кабана.";
            }
            else if (mission == 8)
            {
                title.text = "Вождь кабана";
                content.text = "Вождь кабана впал в ярость и сражается с вождем \nволков. Одолей вождя кабана, помогая вождю волков.";
            }
            else if (mission == 9)
            {
                title.text = "Волшебные грибы";
                content.text = "Многие получили ранения в ходе боевых \nдействий. Давай найди целебные волшебные грибы где-то в зоне \nзлых волков.";
            }
            else if (mission == 10)
            {
                title.text = "Охота на жирафа";
                content.text = "Сегодня будет легкая охота. Стая жирафов \nесть травы вблизи зоны охоты. Поймай идеально 3 жирафа.";
            }
            else if (mission == 11)
            {
                title.text = "Охота на оленей";
                // This is the longest Russian description and has four forced breaks, so the label
                // needs enough height for about five lines.
                content.text = "Получил урон от жирафа-драчуна. На этот раз \nрешили поохотиться на оленей, так как они быстро убегают, но \nни нападают. Поймай 3 оленя. Однако, нужно предостерегаться \nзлых волков, так как не наша зона.";
            }
            else if (mission == 12)
            {
                title.text = "Стая злых волков";
                content.text = "Наши волки повержены в опасность из-за \nнападения стаи злых волков. Давай сразимся со стаей злых \nволков и уничтожим их.";
            }
            else if (mission == 13)
            {
                title.text = "Охота на животных";
                content.text = " уставшему семейству волков после битвы со \nзлыми волками принесем различные добычи. Поймай 10 животных \nнезависимо от родов.";
            }
            else if (mission == 14)
            {
                title.text = "Сон волка 2";
                content.text = "Чувствуется огромная сила, чувство как будто \nвзлетишь на небо. Не хочется проспаться ото сна. Давай бежать \nпо просторам и охотиться сколько угодно.";
            }
            else if (mission == 15)
            {
                title.text = "Нападение леопарда";
                content.text = "2 хищника леопарды, проникшие на нашу \nтерриторию, угрожают нашим соплеменникам волкам. Давай одолеем \nхищников леопардов вместе.";
            }
            else if (mission == 16)
            {
                title.text = "Труп товарища";
                content.text = "есть труп товарища, который умер от нападения \nкого-либо. Защити труп товарища от \nлисиц в бешенстве от голода.";
            }
            else if (mission == 17)
            {
                title.text = "Нападение медведя";
                content.text = "Товарищи волки получили ранения от \nгигантского медведя, появившегося в нашей зоне. Давай одолеем \nмедведя вместе.";
            }
            else if (mission == 18)
            {
                title.text = "Охота на носорога";
                content.text = "Из-за провалов охоты семейство волков \nумирают с голоду. Как раз появился носорог, давай поохотимся \nза носорогом.";
            }
            else if (mission == 19)
            {
                title.text = "Повторная попытка";
                content.text = "Вряд ли поохотиться за носорогом \nпоодиночке. На этот раз я буду приманкой, пусть вождь волков \nнападает на носорога, поохотимся на одного носорога, \nнаходящегося подальше от толпы. Обязательно должны выиграть.";
            }
            else if (mission == 20)
            {
                title.text = "Антилопа Куду";
                content.text = "Нужно загнать в угол, так как антилопа Куду \nбегает быстро и чувствительна к звуку. Давай выйдем на охоту \nантилопы Куду.";
            }
            else if (mission == 21)
            {
                title.text = "Охота на лошади";
                content.text = "Сегодня день командная охота, вдруг появился одна лошадь. Давай поохотимся \nкак на антилопу Куду.";
            }
            else if (mission == 22)
            {
                title.text = "Атака";
                content.text = "Во время охоты злые волки нападали на нас. Давай \nнайдем семейство волков и уничтожим злых волков.";
            }
            else if (mission == 23)
            {
                title.text = "Последний бой";
                content.text = "Начался последний бой с злыми волками. Давай \nуничтожим вождя злых волков вместе с нашими товарищами.";
            }
            else if (mission == 24)
            {
                title.text = "Сильнейший враг";
                content.text = "Победили в бою со злыми волками, но многие \nтоварищи также получили ранения. Еще ждет последний бой за \nлес. Давай сражаться до конца и займем лес.";
            }
            else if (mission == 999)
            {
                // Russian free-mode text for mission 999.
                title.text = "Свободный режим";
                content.text = "Наслаждайся охотой, встречая различных животных. Выбрав другой \nвид животного, можно ощутить новые эмоции. ";
            }
        }
        else if (_language == SystemLanguage.German.ToString())
        {
            // The German text is untagged as well. Any other enum name, such as "French", passes
            // this block and reaches the English fallback.
            if (mission == 0) // 튜토리얼
            {
                title.text = "Tutorial";
                content.text = "Kamera Funktionen, Bewegung und Jagdmethoden der Wölfe erlernern.";
            }
            else if (mission == 1)
            {
                title.text = "Schützen Sie sich";
                content.text = "Der große Leitwolf und sein Rudel haben mich gerettet, als ich von bösen Wölfen gefolgt war. \nSchützen Sie sich während des Kämpfes.";
            }
            else if (mission == 2)
            {
                title.text = "Jagdfähigkeiten";
                content.text = "Sie müssen Ihre Jagdfähigkeiten überprüfen lassen. \nGehen wir gemeinsam auf die Jagd nach drei Kaninchen.";
            }
            else if (mission == 3)
            {
                title.text = "Tapferkeit";
                content.text = "Bei der zweiten Prüfung ist Ihre Tapferkeit zu beweisen. \nSie müssen ein Kampf gegen die bösen Wölfe in ihrem Territorium gewinnen.";
            }
            else if (mission == 4)
            {
                title.text = "Ortsverifikation";
                content.text = " Sie haben sich in die Gruppe integriert. \nFinden Sie den Jagdort. \nWenn Sie den Leitwolf des Rudels folgen, werden Sie den Weg leicht finden.";
            }
            else if (mission == 5)
            {
                title.text = "Jagd im Rudel";
                content.text = "Sie müssen als Rudelsmitglied Jagdmethoden im Rudel lernen. \nGehen wir auf die gemeinsam mit dem Rudel auf die Jagd nach drei leckeren Schafen.";
            }
            else if (mission == 6)
            {
                title.text = "Wolfträume";
                content.text = "Sie haben einen Albtraum. \nIm Traum sind Sie ein kleines Kaninchen geworden. \nSie müssen überleben.";
            }
            else if (mission == 7)
            {
                title.text = "Wildschwein Jagd";
                content.text = "Viele Wölfe im Rudel sind verhungert. \nNun erscheint eine Herde nahrhafter Wildschweine. \nGehen wir auf gemeinsam auf die Jagd nach 8 Wildschweine. Aufpassen, dass das Leitwildschwein das Rudel nicht merkt.";
            }
            else if (mission == 8)
            {
                title.text = "Der Leid Wildschwein";
                content.text = "Der Leitwildschwein, wütend gemacht vom Tod der anderen Schweine kämpft gegen den Leitwolf des Rudels. \nHelfen Sie dem Leitwolf des Rudels.";
            }
            else if (mission == 9)
            {
                title.text = "Magische Pilze";
                content.text = "Viele Wölfe sind während des Kampfes verletzt. \nFinden Sie die magische Pilze in diesem Ort, um die andere Wölfen to heilen.";
            }
            else if (mission == 10)
            {
                title.text = "Giraffe jagd";
                content.text = "Die heutige Jagd ist einfach. \nEine Giraffegruppe ist in der Nähe gekommen. \nGehen wir auf die Jagd nach drei Giraffen.";
            }
            else if (mission == 11)
            {
                title.text = "Hirsch jagd";
                content.text = "Wölfe sind von der Kampftgiraffen verletzt. \nHalten wir und jetzt fern von den Kampfgiraffen obwohl sie schnell sind. \nGehen wir gemeinsam auf die Jagd nach drei Hirsche. \nAchtung! Da hier nicht unser Jagdgrund ist, passen Sie auf böse Wölfe auf.";
            }
            else if (mission == 12)
            {
                title.text = "Böse Wölfe";
                content.text = " Wir sind in Gefahr weil wir von bösen Wölfen angegriffen worden sind. \nKampfen Sie mit Hilfe Ihres Rudels gegen die böse Wölfe.";
            }
            else if (mission == 13)
            {
                title.text = "Tier jagd";
                content.text = "Bringen Sie verschiedene Beutetiere für die vom Kampf erschöpfte Wölfe Ihres Rudels. \nGehen wir gemeinsam auf die Jagd nach 10 Tiere beliebiger Art.";
            }
            else if (mission == 14)
            {
                title.text = "Wolfträume 2";
                content.text = "Sie fühlen sich eine enorme Kraft, als ob sie in den Himmel fliegen könnten. \nEs ist ein Traum, von dem sie nicht aufwachen wollen. \nLaufen Sie und gehen wir gemeinsam auf die Jagd so viel Sie wollen.";
            }
            else if (mission == 15)
            {
                title.text = "Leoparden-Angriff";
                content.text = "Unser Ort ist von zwei Leoparden angegriffen. \nSie bedrohen die Wölfe Ihres Rudels. \nBesiegen Sie sie gemeinsam mit den Wölfen Ihres Rudels.";
            }
            else if (mission == 16)
            {
                title.text = "Tote Wölfe";
                content.text = "Es gibt tote Wölfe, die angegriffen werden. \nSchützen wir sie vor den verhungerten Füchsen.";
            }
            else if (mission == 17)
            {
                title.text = "Bären-Angriff";
                content.text = "Unsere Wölfe werden von einem riesigen Bären, der in unserem Ort  erscheinen ist, verletzt. \nBesiegen Sie ihn gemeinsam mit den Wölfen Ihres Rudels.";
            }
            else if (mission == 18)
            {
                title.text = "Nashorn jagd";
                content.text = "Unsere Wölfe sind wegen der schlecten Jagden verhungert. \nNun erscheint eine Gruppe Nashörner. \nGehen wir auf die Jagd nach Nashörner";
            }
            else if (mission == 19)
            {
                title.text = "Zweiter Versuch";
                content.text = "Es scheint so, dass Sie alleine die Nashörner nicht besiegen können. \nJetzt werden wir nur ein Nashorn angreifen, das von seiner Gruppe entfernt ist. \nWenn Sie wirken als Köder, während unser Leitwolf ihn angreift, müssen wie Erfolg haben.";
            }
            else if (mission == 20)
            {
                title.text = "Kuduantilopen jagd";
                content.text = " Kuduantilopen sind gegenüber Geräusche empfindlich und sehr schnell. \nGehen Sie gemeinsam auf die Jagd mit den Wölfen Ihres Rudels.";
            }
            else if (mission == 21)
            {
                title.text = "Pferde jagd";
                content.text = "Ein Pferd ist in unserem Ort erschienen. \nGehen wir gemeinsam auf die Jagd genau wie bei den Kuduantilopen.";
            }
            else if (mission == 22)
            {
                title.text = "Wolfsangriff";
                content.text = "Unsere Wölfe sind von den bösen Wölfen angegriffen worden. \nKämpfen wir gemeinsam gegen sie.";
            }
            else if (mission == 23)
            {
                title.text = "Der letzte Kampf";
                content.text = "Der letzte Kampf gegen die böse Wölfe ist angefangen. \nKämpfen wir noch einmal gemeinsam gegen sie.";
            }
            else if (mission == 24)
            {
                title.text = "Der stärkste Feind";
                content.text = "Wir haben die böse Wölfe besiegt, aber viele Wölfe Ihres Rudels wurden verletzt. \nJetzt gibt es den letzten Kampf um den Wald. \nGeben Sie nicht auf!";
            }
            else if (mission == 999)
            {
                // German free-mode text for mission 999.
                title.text = "freien Modus";
                content.text = "Erfahren Sie mehr über viele verschiede Tiere und genießen Sie das Spiel. \nSie können noch mehr Spaß haben indem Sie neue Tiere auswählen.";
            }
        }
        else
        {
            // This block is the fallback for every other LANGUAGE value, including an unset key.
            // As in the Korean block its tutorial text carries a colour tag, while the other
            // English descriptions are plain.
            if (mission == 0) // 튜토리얼
            {
                title.text = "Tutorial";
                content.text = "Learn [ffaa00]camera operating methods, movements of the wolf, attack methods, and hunting means.[-]";
            }
            else if (mission == 1)
            {
                title.text = "Protect yourself";
                content.text = "The brave head of the wolf pack and other wolves came while being chased by evil group of wolves. \nProtect yourself while they are fighting.";
            }
            else if (mission == 2)
            {
                title.text = "Skill verification";
                content.text = "You need to verify your hunting skills in order to enter the wolf pack. \nSucceed in hunting 3 rabbits.";
            }
            else if (mission == 3)
            {
                title.text = "Skill verification 2";
                content.text = "The second trait required to quality in the wolf pack is bravery. \nYou need to fight against the evil wolves in their zone and gain victory.";
            }
            else if (mission == 4)
            {
                title.text = "Region confirmation";
                content.text = "You successfully entered the wolf pack. \nNow, check the area where the wolf pack is hunting. \nYou can easily find it if you follow the guide wolf.";
            }
            else if (mission == 5)
            {
                title.text = "Group hunt";
                content.text = "You must learn how to hunt with fellow wolves as part of the wolf pack. \nYou have to hunt for 3 mouth-watering fluffy sheep with your fellow wolves.";
            }
            else if (mission == 6)
            {
                title.text = "The wolf’s dream";
                content.text = "You are in the middle of a night mare at the moment. \nYou became a small rabbit in your dream instead of a wolf. \nYou need to stay alive from predators.";
            }
            else if (mission == 7)
            {
                title.text = "Hunting for wild boars";
                content.text = "Many of the wolves from the pack are diseased and end up collapsing. \nRight then, a pack of wild boar, which are high in nutrition, appeared, and 8 wild boars are taken down by avoiding the boss of the pack.";
            }
            else if (mission == 8)
            {
                title.text = "Boss of the wild boars";
                content.text = "The boss of the pack became furious about the death of those in the pack and is fighting the leader of the wolf pack. \nHelp the leader of your pack and defeat the boss of the wild boar pack.";
            }
            else if (mission == 9)
            {
                title.text = "Magical mushroom";
                content.text = "Wolves are seriously injured due to the fight against the boss of the wild boars. \nThere are magical mushrooms, which are excellent for treatment, somewhere around the area dominated by evil wolves so your task is search for it.";
            }
            else if (mission == 10)
            {
                title.text = "Hunting for giraffes";
                content.text = "It seems as if today will be a day for easy hunting. \nA pack of giraffes are feeding near the hunting ground. \nGo for it and hunt three giraffes at once.";
            }
            else if (mission == 11)
            {
                title.text = "Deer hunting";
                // The English mission 11 text has five lines forced by \n, more than most other
                // descriptions.
                content.text = "A fighter giraffe hurt you. \nDeer is your prey this time. \nThey are speedy when they run away but they do not attack so they were targeted as your prey.\nYou should just hunt 3 deer. \nHowever, it is not your hunting ground so be aware of the evil wolves.";
            }
            else if (mission == 12)
            {
                title.text = "The group of evil wolves";
                content.text = "Our wolves are in danger after they were attacked by the group of evil wolves. \nYou should have all your colleagues fight together to take care of the evil wolves.";
            }
            else if (mission == 13)
            {
                title.text = "Animal hunting";
                content.text = "Bring different food for members of the wolf pack, which are exhausted from the fight against the group of evil wolves. \nHunt 10 animals regardless of the species.";
            }
            else if (mission == 14)
            {
                title.text = "Dream of the wolf 2";
                content.text = "You feel tremendous amount of power from yourself and feel as if you can even fly up in the air. \nYou feel as if you are dreaming a dream in which you do not want to wake up from. \nRun as much as you want to and go hunt.";
            }
            else if (mission == 15)
            {
                title.text = "Invasion of the leopard";
                content.text = "Two leopard which intruded your area are threatening your fellow wolves. \nYour mission is to chase the leopards by working with other wolves.";
            }
            else if (mission == 16)
            {
                title.text = "Diseased bodies of fellow wolves";
                content.text = "There are diseased bodies of your fellow wolves that died after being attacked by someone. \nProtect their bodies from foxes that have gone insane from hunger.";
            }
            else if (mission == 17)
            {
                title.text = "Invasion of the bear";
                content.text = "A nasty big bear appeared in your area and caused injuries on your fellow wolves. \nYour mission is to fight against the bear by working with your fellow wolves.";
            }
            else if (mission == 18)
            {
                title.text = "Hunting for rhinoceros";
                content.text = "Your fellow wolves are dying from hunger due to the fact that you failed to hunt for some time. Right then, a pack of rhinoceros appeared on your hunting ground. \nGo and hunt for some rhinoceros.";
            }
            else if (mission == 19)
            {
                title.text = "Take up the challenge again";
                content.text = "It is considered that hunting for the rhinoceros by yourself will be impossible. \nThis time, play the role as a bait and hunt for just one rhinoceros that is away from its pack by giving the boss of the wolf pack a chance to attack. \nYou must succeed on this mission.";
            }
            else if (mission == 20)
            {
                title.text = "Kudu Antelope";
                content.text = "Kudu Antelope is sensitive about sounds and very fast at running so you can succeed in hunting by chasing the kudu in the corner. \nGo out and hunt for kudu Antelope along with your fellow wolves.";
            }
            else if (mission == 21)
            {
                title.text = "Hunting for horse";
                content.text = "Today is the day for group hunt with fellow wolves and just then, a horse appeared in our area. Apply the hunting method used for kudu and go hunt.";
            }
            else if (mission == 22)
            {
                title.text = "Attack";
                content.text = "You were attacked by evil wolf pack while hunting. \nLook for a fellow wolf and work together to defeat the evil group of wolves.";
            }
            else if (mission == 23)
            {
                title.text = "The last fight";
                content.text = "The last fight against the group of evil wolves started.\nWork with all your wolf fellows to beat the boss from the group of the evil wolves.";
            }
            else if (mission == 24)
            {
                title.text = "The strongest enemy";
                content.text = "You won in the fight against the group of evil wolves, but many of your fellow wolves encountered loss as well.  \nHowever, the last fight to take control of the forest still awaits you. \nDon’t give up till the end and take possession of the forest.";
            }
            else if (mission == 999)
            {
                // English free-mode text for mission 999, also used for any unmatched language.
                title.text = "Free Mode";
                content.text = "Enjoy a wide variety of animals to hunt and to meet.\nSelect the new animals can be fun to play another.";
            }
        }
    }

    /// <summary>
    /// Maps the stored mission number to one of four scene names and forwards it. Each mission from
    /// 0 through 24 appears in exactly one branch: 13 go to Scene 1, 7 to Scene 2, 4 to Scene 3,
    /// and only mission 0 to Scene 0. It reads only _mission, so Start must have run for the result
    /// to match the saved preferences.
    /// </summary>
    void MissionButton_Close()
    {
        if(_mission == 0) // Stage 0
        {
            // SendMessage calls a method named Move_Scene with this string on every MonoBehaviour
            // attached to this same GameObject. With DontRequireReceiver, no error is raised when
            // none of them has that method; the call simply does nothing.
            SendMessage("Move_Scene", "Scene 0", SendMessageOptions.DontRequireReceiver);
        }
        else if(_mission == 1 || _mission == 7 || _mission == 8 || _mission == 10 || _mission == 12 || _mission == 14 || _mission == 15 || _mission == 17 || _mission == 18 || _mission == 19 || _mission == 21 || _mission == 23 || _mission == 24) // Stage 1
        {
            // Example: mission 19 matches this branch and sends "Scene 1", as do the final
            // missions 23 and 24.
            SendMessage("Move_Scene", "Scene 1", SendMessageOptions.DontRequireReceiver);
        }
        else if(_mission == 2 || _mission == 4 || _mission == 5 || _mission == 13 || _mission == 16 || _mission == 20 || _mission == 22) // Stage 2
        {
            // Example: mission 13 matches here and sends "Scene 2".
            SendMessage("Move_Scene", "Scene 2", SendMessageOptions.DontRequireReceiver);
        }
        else if(_mission == 3 || _mission == 6 || _mission == 9 || _mission == 11)
        {
            // Missions 3, 6, 9 and 11 share Scene 3. Any value not listed in these four branches,
            // including 999, falls past the chain and no message is sent.
            SendMessage("Move_Scene", "Scene 3", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Sends the fixed name "Main" whatever _mission holds, so its result does not depend on Start
    /// having run.
    /// </summary>
    void MissionButton_Back()
    {
        // Delivered the same way as in MissionButton_Close: only components on this GameObject
        // receive it, and a missing receiver is ignored.
        SendMessage("Move_Scene", "Main", SendMessageOptions.DontRequireReceiver);
    }
}
