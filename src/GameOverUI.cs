/*
 * Fills a game-over table with the kill count, points per kill and point total for each enemy
 * type. Start looks up the table's Text cells by hierarchy path and copies each type's per-kill
 * points from static fields once. FixedUpdate then re-reads the wave and the static kill counters
 * from Controls on every physics step. It multiplies and sums them and rewrites every cell, so the
 * table follows the counters for as long as this object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
    /// <summary>
    /// Object assigned in the Inspector; its Text is set to green on every update.
    /// </summary>
    public GameObject NewGameOverObject;
    public Text WavesSurvived;
    Text NewGameOverText;
    Text SmallEnemyKilled;
    Text SmallEnemy2Killed;
    Text SmallRedEnemyKilled;
    Text BigEnemyKilled;
    Text TotalEnemiesKilledText;
    Text TotalScore;
    GameObject FighterKilled;
    GameObject FighterPoints;
    GameObject FighterTotal;
    Text FighterKilledText;
    Text FighterPointsText;
    Text FighterTotalText;
    GameObject SentryKilled;
    GameObject SentryPoints;
    GameObject SentryTotal;
    Text SentryKilledText;
    Text SentryPointsText;
    Text SentryTotalText;
    GameObject KamikaziKilled;
    GameObject KamikaziPoints;
    GameObject KamikaziTotal;
    Text KamikaziKilledText;
    Text KamikaziPointsText;
    Text KamikaziTotalText;
    GameObject CruiserKilled;
    GameObject CruiserPoints;
    GameObject CruiserTotal;
    Text CruiserKilledText;
    Text CruiserPointsText;
    Text CruiserTotalText;
    GameObject DestroyerKilled;
    GameObject DestroyerPoints;
    GameObject DestroyerTotal;
    Text DestroyerKilledText;
    Text DestroyerPointsText;
    Text DestroyerTotalText;
    GameObject TotalKilled;
    GameObject SumTotal;
    Text TotalKilledText;
    Text SumTotalText;
    /// <summary>
    /// These hold kill counts copied from Controls. Each one pairs with a *_points value that has
    /// the same prefix and with a total_* product further down.
    /// </summary>
    int sek;
    int mek;
    int se2k;
    int serk;
    int bek;
    int sek_points;
    int mek_points;
    int se2k_points;
    int serk_points;
    int bek_points;
    int sum_total_points;
    int total_sek_points;
    int total_mek_points;
    int total_se2k_points;
    int total_serk_points;
    int total_bek_points;
    int sum_total_killed;

    /// <summary>
    /// GameObject.Find returns null when a path is missing from the scene. Any missing cell
    /// therefore makes the next GetComponent call throw, and Start stops before the point values
    /// are read.
    /// </summary>
    void Start()
    {
        FighterKilled = GameObject.Find("Fighter/Killed");
        FighterPoints = GameObject.Find("Fighter/Points");
        FighterTotal = GameObject.Find("Fighter/Total");
        FighterKilledText = FighterKilled.GetComponent<Text>();
        FighterPointsText = FighterPoints.GetComponent<Text>();
        FighterTotalText = FighterTotal.GetComponent<Text>();
        SentryKilled = GameObject.Find("Sentry/Killed");
        SentryPoints = GameObject.Find("Sentry/Points");
        SentryTotal = GameObject.Find("Sentry/Total");
        SentryKilledText = SentryKilled.GetComponent<Text>();
        SentryPointsText = SentryPoints.GetComponent<Text>();
        SentryTotalText = SentryTotal.GetComponent<Text>();
        KamikaziKilled = GameObject.Find("Kamikazi/Killed");
        KamikaziPoints = GameObject.Find("Kamikazi/Points");
        KamikaziTotal = GameObject.Find("Kamikazi/Total");
        KamikaziKilledText = KamikaziKilled.GetComponent<Text>();
        KamikaziPointsText = KamikaziPoints.GetComponent<Text>();
        KamikaziTotalText = KamikaziTotal.GetComponent<Text>();
        CruiserKilled = GameObject.Find("Cruiser/Killed");
        CruiserPoints = GameObject.Find("Cruiser/Points");
        CruiserTotal = GameObject.Find("Cruiser/Total");
        CruiserKilledText = CruiserKilled.GetComponent<Text>();
        CruiserPointsText = CruiserPoints.GetComponent<Text>();
        CruiserTotalText = CruiserTotal.GetComponent<Text>();
        DestroyerKilled = GameObject.Find("Destroyer/Killed");
        DestroyerPoints = GameObject.Find("Destroyer/Points");
        DestroyerTotal = GameObject.Find("Destroyer/Total");
        DestroyerKilledText = DestroyerKilled.GetComponent<Text>();
        DestroyerPointsText = DestroyerPoints.GetComponent<Text>();
        DestroyerTotalText = DestroyerTotal.GetComponent<Text>();
        TotalKilled = GameObject.Find("Total/Killed");
        SumTotal = GameObject.Find("Total/Total");
        TotalKilledText = TotalKilled.GetComponent<Text>();
        SumTotalText = SumTotal.GetComponent<Text>();
        NewGameOverText = NewGameOverObject.GetComponent<Text>();
        // Per-kill values are read only here, so later changes to these static fields never reach
        // the table.
        sek_points = Enemy.enemy_points;
        mek_points = EnemyMiniRed.enemy_points;
        se2k_points = Enemy2.enemy2_points;
        serk_points = EnemySmallRed.enemy_points;
        bek_points = BigEnemy.enemy_points;
    }

    void FixedUpdate()
    {
        WavesSurvived.text = "You survived to wave " + (Controls.wave);
        sek = Controls.number_of_small_enemies_killed;
        mek = Controls.number_of_mini_enemies_killed;
        se2k = Controls.number_of_small_enemies2_killed;
        serk = Controls.number_of_small_red_enemies_killed;
        bek = Controls.number_of_big_enemies_killed;
        // The total killed comes straight from Controls and is not the sum of the five counts
        // above.
        sum_total_killed = Controls.total_number_of_enemies_killed;
        // Each total is the kill count times the per-kill points; for example, 4 kills at 50
        // points gives 200. The five totals are then added into sum_total_points.
        total_sek_points = sek * sek_points;
        total_mek_points = mek * mek_points;
        total_se2k_points = se2k * se2k_points;
        total_serk_points = serk * serk_points;
        total_bek_points = bek * bek_points;
        sum_total_points = total_sek_points + total_mek_points + total_se2k_points + total_serk_points + total_bek_points;
        NewGameOverText.color = new Color32(0, 255, 0, 255);
        FighterKilledText.text = "" + (sek);
        FighterPointsText.text = "" + (sek_points);
        FighterTotalText.text = "" + (total_sek_points);
        SentryKilledText.text = "" + (mek);
        SentryPointsText.text = "" + (mek_points);
        SentryTotalText.text = "" + (total_mek_points);
        // The rows do not follow field order: the Kamikazi row shows serk and the Cruiser row
        // shows se2k. Keep this pairing in mind when editing.
        KamikaziKilledText.text = "" + (serk);
        KamikaziPointsText.text = "" + (serk_points);
        KamikaziTotalText.text = "" + (total_serk_points);
        CruiserKilledText.text = "" + (se2k);
        CruiserPointsText.text = "" + (se2k_points);
        CruiserTotalText.text = "" + (total_se2k_points);
        DestroyerKilledText.text = "" + (bek);
        DestroyerPointsText.text = "" + (bek_points);
        DestroyerTotalText.text = "" + (total_bek_points);
        TotalKilledText.text = "" + (sum_total_killed);
        // The last cell shows the summed points of all five types.
        SumTotalText.text = "" + (sum_total_points);
    }

}
