/*
 * Runs one side's racket through a match. Initialize turns master data and level into power,
 * speed, stamina and control. ServeSet places the racket before each rally and switches the skill
 * on or off by turn. RacketUpdate then serves, moves and hits every frame. When the other side
 * hits, MoveCheck reads the new path from the shuttle's trajectory to find where it comes down on
 * this side, and the CPU heads there. Hit aims, writes the shuttle path and tells GameController;
 * the stamina it spends lowers power and movement speed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレイヤー(player1)とCPU(player2)のラケット。自分のコートの半分を動き、シャトルが届く範囲に来たら打ち返す。
/// プレイヤーは押している間ポインターの位置へ動き、押している時に打つ。CPUは相手の打球が下りてくる位置へ自分で動く。
/// プレイヤーのコートは z < 0、CPUのコートは z > 0。
/// </summary>
public class Racket : MonoBehaviour
{
    [SerializeField] GameController gameController;
    [SerializeField] Shuttle shuttle;
    [SerializeField] RacketSkillAction skillAction;
    [SerializeField] bool isPlayer1;                //プレイヤーのラケットか
    [SerializeField] Transform racketModel;         //ラケットのモデル(子の Renderer にテクスチャを貼る)

    [SerializeField] float hitHeight = 1.5f;        //打つ高さ
    [SerializeField] float reach = 1f;              //打点から届く距離
    [SerializeField] float smashHeight = 2f;        //この高さ以上のシャトルはスマッシュで打てる
    [SerializeField] float homeZ = 3.5f;            //待機位置のネットからの距離
    [SerializeField] float courtSide = 2.6f;        //コート幅の半分
    [SerializeField] float courtBack = 6.86f;       //ネットからバックラインまで
    [SerializeField] float serveAutoTime = 3f;      //プレイヤーが押さなくてもサーブするまでの時間
    [SerializeField] float cpuServeTime = 0.5f;     //CPUがサーブするまでの時間
    [SerializeField] float aimErrorMax = 0.6f;      //コントロール0の時の狙いのずれ
    [SerializeField] float netMissMax = 0.05f;      //コントロール0の時にネットに掛ける確率
    [SerializeField] float hitStamina = 0.2f;       //1打で減るスタミナ(スマッシュは2倍)

    public int cpuId;                               //CPUのID
    public int skillStartTurn;                      //スキルが有効になる最初のターン
    public int skillEndTurn;                        //スキルが有効な最後のターン
    public bool skillOn;                            //スキル発動中か
    //スキルによる加算
    public float skillAddPower;
    public float skillAddSpeed;
    public float skillAddStamina;
    public float skillAddControl;
    public float skillNetCheckDown;                 //ネットに掛ける確率を下げる
    public float skillStaminaDownPercent;           //スタミナの減りを減らす割合
    public float skillStaminaRecovery;              //ラリー終了時に回復するスタミナの割合

    /// <summary>
    /// Base stats: Initialize derives them and DefaultStatusPercentSet may scale them. nowStamina
    /// is the part that hits use up and rally ends refill.
    /// </summary>
    float power;
    float speed;
    float stamina;
    float control;
    float nowStamina;
    /// <summary>
    /// aimPos is the landing point of this racket's last hit, and passingPoint is where the
    /// opponent's last shot drops to hitHeight on this side.
    /// </summary>
    Vector3 aimPos;
    Vector3 passingPoint;
    /// <summary>
    /// CPU only: where the CPU walks while moveOn is true. It is the passing point plus random
    /// misreading.
    /// </summary>
    Vector3 moveTarget;
    bool moveOn;            //相手の打球へ向かっているか(CPU)
    bool leave;             //アウトになる打球を見送るか(CPU)
    float serveWaitTime;    //サーブを待っている時間

    /// <summary>最後に打った狙い位置(落下位置)</summary>
    public Vector3 GetAimPos { get { return aimPos; } }
    /// <summary>相手の打球がこちらのコートで打つ高さまで下りてくる位置</summary>
    public Vector3 GetShuttlePassingPoint { get { return passingPoint; } }
    /// <summary>元のスタミナ</summary>
    public float DefaultStamina { get { return stamina; } }

    /// <summary>自分のコートの z の符号</summary>
    float Side { get { return isPlayer1 ? -1f : 1f; } }
    /// <summary>
    /// Worked example: stamina 10, nowStamina 5 and no skill bonus give 0.5. NowPower is then 0.75
    /// of power. The clamp keeps the rate at 0 once hits drive nowStamina below zero.
    /// </summary>
    float StaminaRate { get { return Mathf.Clamp((nowStamina + skillAddStamina) / stamina, 0f, 1f); } }
    /// <summary>スタミナが減るとパワーも下がる(最低で半分)</summary>
    float NowPower { get { return (power + skillAddPower) * (0.5f + 0.5f * StaminaRate); } }
    /// <summary>
    /// Control is kept in 0..100, so AimError runs from aimErrorMax down to 0. With the default 0.6
    /// and control 50, shots and CPU reads stray up to 0.3 on each axis.
    /// </summary>
    float NowControl { get { return Mathf.Clamp(control + skillAddControl, 0f, 100f); } }
    /// <summary>狙いのずれの最大。コントロールが低いほどずれる</summary>
    float AimError { get { return aimErrorMax * (1f - NowControl / 100f); } }
    /// <summary>1秒に動ける距離。スタミナが減ると遅くなる</summary>
    float MoveSpeed { get { return (2.5f + (speed + skillAddSpeed) * 0.04f) * (0.6f + 0.4f * StaminaRate); } }

    /// <summary>
    /// ラケットのマスターとレベルから能力を設定する。プレイヤーは装備中のラケット、CPUはそのレベルのラケット
    /// </summary>
    public void Initialize()
    {
        RacketMst racketMst;
        int level;
        int skillLevel;
        if (isPlayer1)
        {
            racketMst = MstData.RacketMsts[SaveData.SelectRacketNumber];
            level = SaveData.GetRacketLevel(racketMst.id);
            skillLevel = SaveData.GetRacketSkillLevel(racketMst.id);
        }
        else
        {
            // CPUはレベルの数値をラケットのレベルとして使う
            CpuMst cpuMst = MstData.GetCpuMstFromId(cpuId);
            // The CPU's racket id is turned into an index into RacketMsts before lookup.
            racketMst = MstData.RacketMsts[MstData.RacketMstNumberFromId(cpuMst.racketId)];
            level = cpuId;
            skillLevel = 1;
        }

        // レベル1が基本値、それより上は1レベルごとに上昇値を足す
        int statusLevel = Mathf.Clamp(level - 1, 0, int.MaxValue);
        power = racketMst.power + racketMst.risePower * statusLevel;
        speed = racketMst.speed + racketMst.riseSpeed * statusLevel;
        stamina = racketMst.stamina + racketMst.riseStamina * statusLevel;
        control = racketMst.control + racketMst.riseControl * statusLevel;
        // Every Initialize starts with full stamina. DefaultStatusPercentSet has to come after it,
        // or the recompute here overwrites the scaling.
        nowStamina = stamina;

        // The skill is set up after the base stats exist, and it gets this racket as its owner.
        skillAction.SkillSet(this, racketMst.skillId, skillLevel);
        ModelInfomation.Instance.RacketTextureSet(racketModel, racketMst.id);

        moveOn = false;
        transform.position = HomePos;
    }

    /// <summary>
    /// 元の能力を指定の割合(%)にする
    /// </summary>
    public void DefaultStatusPercentSet(int percent)
    {
        // The 100f keeps the division in floating point, so 50 gives 0.5 and halves every stat.
        // Stamina is refilled to the new maximum.
        float rate = percent / 100f;
        power *= rate;
        speed *= rate;
        stamina *= rate;
        control *= rate;
        nowStamina = stamina;
    }

    public void StaminaSet(float setStamina)
    {
        // Only the current stamina changes; the maximum used by StaminaRate and RallyEndAction
        // stays as it is.
        nowStamina = setStamina;
    }

    /// <summary>
    /// サーブの準備。サーブ側はシャトルの位置、レシーブ側は対角の位置に立つ
    /// </summary>
    public void ServeSet()
    {
        moveOn = false;
        leave = false;
        serveWaitTime = 0f;
        Vector3 shuttlePos = shuttle.transform.position;
        // The server stands under the shuttle. The receiver takes the mirror point through the
        // court centre, which is the diagonal box.
        if (gameController.serverIsPlayer1 == isPlayer1)
            transform.position = new Vector3(shuttlePos.x, 0f, shuttlePos.z);
        else
            transform.position = new Vector3(-shuttlePos.x, 0f, -shuttlePos.z);

        // The check runs once per serve, so a skill turns on or off only between rallies.
        SkillTurnCheck();
    }

    /// <summary>
    /// スキルが有効なターンなら発動、過ぎたら解除
    /// </summary>
    private void SkillTurnCheck()
    {
        int nowTurn = gameController.nowTurn;
        // Both ends of the turn range are inclusive. Outside it, SkillOff is called only when the
        // skill was on.
        if (skillStartTurn <= nowTurn && nowTurn <= skillEndTurn)
        {
            skillOn = true;
            skillAction.SkillOn();
        }
        else if (skillOn)
        {
            SkillOff();
        }
    }

    public void SkillOff()
    {
        skillOn = false;
        skillAction.SkillOff();
    }

    /// <summary>
    /// 毎フレームの動き。pointerPosとpressはポインターの位置と押しているか(CPUは使わない)
    /// </summary>
    public void RacketUpdate(Vector3 pointerPos, bool press)
    {
        // A hit is allowed only while GameController says hitting is open and the turn belongs to
        // this side.
        bool myHit = gameController.hitCheck && gameController.hitIsPlayer1 == isPlayer1;

        //サーブ待ち。プレイヤーは押すか時間が経つと、CPUは少し待ってサーブする
        if (!gameController.serveHit)
        {
            // Before the serve only the server's racket acts. The return also keeps both rackets
            // still.
            if (!myHit)
                return;
            serveWaitTime += Time.deltaTime;
            // With the defaults, the player serves on a press or after 3 seconds, and the CPU
            // serves after 0.5 seconds.
            if (isPlayer1 ? press || serveAutoTime <= serveWaitTime : cpuServeTime <= serveWaitTime)
                Hit(true);
            return;
        }

        if (isPlayer1)
        {
            // The player moves only while pressing; otherwise the racket stays where it is.
            if (press)
                MoveTo(PointerToCourt(pointerPos));
        }
        else
        {
            // A CPU with no target, or one leaving an out shot, walks back to HomePos.
            MoveTo(moveOn ? moveTarget : HomePos);
        }

        //プレイヤーは押している時、CPUは見送らない時に打つ
        if (myHit && (isPlayer1 ? press : !leave) && ReachCheck())
            Hit(false);
    }

    /// <summary>
    /// 飛んでいるシャトルが打点から届く距離にあるか
    /// </summary>
    public bool ReachCheck()
    {
        // A shuttle that is not moving can never be reached, so a resting shuttle is not hit
        // again.
        if (!shuttle.MoveCheck)
            return false;
        Vector3 hitPos = transform.position;
        // The hit point is a fixed height above the racket's floor position. Example: racket at
        // (0,0,-3) and shuttle at (0,1.5,-3.8) are 0.8 apart, within the default reach of 1.
        hitPos.y = hitHeight;
        return Vector3.Distance(hitPos, shuttle.transform.position) <= reach;
    }

    /// <summary>
    /// 相手が打った時に呼ばれ、シャトルが下りてくる位置を求める。CPUはそこへ向かう
    /// </summary>
    public void MoveCheck(Vector3 aimPos, bool move)
    {
        // The path read here is whatever the shuttle's trajectory holds now, so this must run
        // after the opponent's shot has been written.
        List<Vector3> positionList = shuttle.TrajectoryPrediction.MovePositonList;
        // The search starts at index 1 to skip the hit point. It takes the first point on this
        // side (z times Side positive) at or below hitHeight. If no point qualifies, the landing
        // aim is used instead.
        int passingIndex = positionList.FindIndex(1, position => position.z * Side > 0f && position.y <= hitHeight);
        passingPoint = passingIndex < 0 ? aimPos : positionList[passingIndex];

        if (isPlayer1)
            return;

        // CPUはアウトになる打球を見送り、コントロールが低いほど位置を読み違える
        leave = gameController.OutCheck(aimPos);
        // Each axis is shifted by up to AimError, so a low-control CPU walks to a slightly wrong
        // spot.
        float error = AimError;
        moveTarget = passingPoint + new Vector3(Random.Range(-error, error), 0f, Random.Range(-error, error));
        // If the CPU is told not to move, or it is leaving an out shot, it stops chasing and goes
        // home.
        moveOn = move && !leave;
    }

    /// <summary>
    /// シャトルを打つ。コート内を狙い、経路を作ってGameControllerに打ったことを伝える
    /// </summary>
    private void Hit(bool serve)
    {
        gameController.AreaCheck();
        Vector3 startPos = shuttle.transform.position;
        Vector3 aim;
        if (serve)
            aim = ServeAim();
        else if (isPlayer1)
            aim = PlayerAim();
        else
            aim = CpuAim();

        //狙いをコートの内側に戻す
        aim.x += gameController.HorizontalPlusFix(aim.x) + gameController.HorizontalMinusFix(aim.x);
        aim.z += gameController.VerticalPlusFix(aim.z) + gameController.VerticalMinusFix(aim.z);
        // Error is added after the pull-back into the court, so a shot can still land outside. The
        // rule that follows then works on the final value. For the player (Side -1), aim.z 0.4
        // gives -0.4, which is above -1, so aim.z becomes 1.
        float error = AimError;
        aim.x += Random.Range(-error, error);
        aim.z += Random.Range(-error, error);
        //ネットより1以上相手側に落とす
        if (-1f < aim.z * Side)
            aim.z = -Side;
        aim.y = 0f;

        //高い位置のシャトルはスマッシュ。プレイヤーは必ず、CPUはパワーに応じた確率で打つ。
        //直線でネットの上を通る深さまで狙いを下げ、コートに収まらなければ通常のショット
        ShuttleTrajectoryPrediction trajectoryPrediction = shuttle.TrajectoryPrediction;
        // Serves never smash. The CPU's chance in percent equals NowPower, so power 40 smashes 40%
        // of the time, and 100 or more always does.
        bool smash = !serve && smashHeight <= startPos.y && (isPlayer1 || Random.Range(0f, 100f) < NowPower);
        if (smash)
        {
            // Example: hit at height 2.4 and z -2 needs a depth of 4. That is within 6.36
            // (courtBack - 0.5), so the smash stays and any aim shorter than 4 is pushed out to 4.
            // Hits at or below the smash net height return MaxValue, and the shot becomes a normal
            // one.
            float smashDepth = trajectoryPrediction.SmashAimDepth(startPos);
            smash = smashDepth <= courtBack - 0.5f;
            if (smash && Mathf.Abs(aim.z) < smashDepth)
                aim.z = -Side * smashDepth;
        }
        // The chance is 5% at control 0 and 0 at control 100. The skill bonus is subtracted and
        // can push it to zero. Smashes never net.
        bool netMiss = !smash && Random.Range(0f, 1f) < netMissMax * (1f - NowControl / 100f) - skillNetCheckDown;
        trajectoryPrediction.TrajectorySet(startPos, aim, smash, netMiss);

        aimPos = aim;
        // The shuttle's flight speed follows NowPower, so a tired racket hits slower shots.
        shuttle.MoveSpeedSet(NowPower);
        // Each hit costs 0.2 stamina, and a smash costs 0.4. A skillStaminaDownPercent of 0.5
        // halves those costs. The value may go below zero.
        nowStamina -= hitStamina * (smash ? 2f : 1f) * (1f - skillStaminaDownPercent);
        // Clearing moveOn sends the CPU home until the next MoveCheck.
        moveOn = false;
        // GameController is told only after the path and aimPos are updated.
        gameController.HitAction(isPlayer1);
    }

    /// <summary>
    /// サーブはサーブエリアの中央付近を狙う
    /// </summary>
    private Vector3 ServeAim()
    {
        Vector3 center = gameController.GetFallAreaCenter;
        // The serve lands within a quarter of the area's half extents around its centre.
        float side = gameController.GetSideMaxPos / 4f;
        float back = gameController.GetBackMaxPos / 4f;
        return new Vector3(center.x + Random.Range(-side, side), 0f, center.z + Random.Range(-back, back));
    }

    /// <summary>
    /// プレイヤーはネットの中心を挟んでラケットと点対称の位置を狙う
    /// </summary>
    private Vector3 PlayerAim()
    {
        // Example: a racket at (1,0,-2) aims at (-1,0,2), which Hit then pulls into the court and
        // scatters.
        return new Vector3(-transform.position.x, 0f, -transform.position.z);
    }

    /// <summary>
    /// CPUは相手が前にシャトルを受けた位置から遠い所を狙う
    /// </summary>
    private Vector3 CpuAim()
    {
        Vector3 opponent = gameController.GetShuttlePassingPoint(isPlayer1);
        // The x goes to the side opposite the opponent's last passing point, between 0.5 and
        // courtSide from the centre line.
        float x = (opponent.x >= 0f ? -1f : 1f) * Random.Range(0.5f, courtSide);
        // An opponent caught deeper than homeZ gets a short shot (1.5 to homeZ), and any other
        // gets a deep one (homeZ to courtBack). The next line flips it to the opponent's side.
        float z = Mathf.Abs(opponent.z) > homeZ ? Random.Range(1.5f, homeZ) : Random.Range(homeZ, courtBack);
        return new Vector3(x, 0f, -Side * z);
    }

    /// <summary>
    /// 自分のコートの半分の中で、目標へ向かって動く
    /// </summary>
    private void MoveTo(Vector3 target)
    {
        // The target may go 0.5 beyond the sidelines and the back line but never closer than 0.5
        // to the net. For the player, a target at z = 1 clamps to z = -0.5.
        target.x = Mathf.Clamp(target.x, -courtSide - 0.5f, courtSide + 0.5f);
        target.z = Side * Mathf.Clamp(target.z * Side, 0.5f, courtBack + 0.5f);
        target.y = 0f;
        Vector3 difference = target - transform.position;
        float step = MoveSpeed * Time.deltaTime;
        // Snapping to the target when it is within one step stops the racket from overshooting and
        // jittering.
        if (difference.magnitude <= step)
            transform.position = target;
        else
            transform.position = transform.position + difference.normalized * step;
    }

    /// <summary>
    /// ポインターの画面位置をコートの位置にする。画面の横幅がコートの幅、画面の下半分が自分のコート(下端がバックライン、中央がネット)
    /// </summary>
    private Vector3 PointerToCourt(Vector3 pointerPos)
    {
        // With a screen 1000 wide, x = 750 gives (1.5 - 1) * 2.6 = 1.3. Points above mid-screen
        // give positive z, which MoveTo clamps back to the player's side.
        float x = (pointerPos.x / Screen.width * 2f - 1f) * courtSide;
        float z = -courtBack * (1f - pointerPos.y / (Screen.height * 0.5f));
        return new Vector3(x, 0f, z);
    }

    /// <summary>
    /// HomePos sits homeZ from the net on this racket's side.
    /// </summary>
    Vector3 HomePos { get { return new Vector3(0f, 0f, homeZ * Side); } }

    /// <summary>
    /// ラリー終了。動きを止め、スキルによるスタミナ回復をする
    /// </summary>
    public void RallyEndAction()
    {
        moveOn = false;
        leave = false;
        // Example: stamina 10 with recovery 0.2 adds 2, capped at the maximum of 10. Without the
        // skill the value is 0, so nothing is restored.
        nowStamina = Mathf.Clamp(nowStamina + stamina * skillStaminaRecovery, 0f, stamina);
    }

    /// <summary>
    /// 試合終了。動きを止め、スキルを解除する
    /// </summary>
    public void GameEndSet()
    {
        // CPU movement stops, and an active skill is switched off only if it is on.
        moveOn = false;
        if (skillOn)
            SkillOff();
    }
}
