using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The players' profiles: each name's statistics, indexed by ConfigManager's slot numbers (iRank 1
/// to iBestLapRecord_TutorialTrack 13), kept in PlayerPrefs under "Profiles", one profile a line:
/// the thirteen statistics, then the name. Match results are saved only while
/// allowProfilesToLoadAndSave is set.
/// </summary>
public class ProfilesManager : MonoBehaviour {

	public static Dictionary<string, float[]> profilesDic = new Dictionary<string, float[]>();

	internal int playingWithTurboRanking;
	internal bool allowProfilesToLoadAndSave;
	internal CheckPointStart cps;
	internal string p1Name;
	internal string p2Name;
	internal ConfigManager cfg;

	const int slots = 14;

	public virtual void Awake () {
		cfg = (ConfigManager)GetComponent(typeof(ConfigManager));
	}

	public virtual void SetupForMainMenu () {
		LoadProfiles();
	}

	public virtual void SetupForTurboRankingON () {
		LoadProfiles();
		((ProfileSelectionMenu1)GetComponent(typeof(ProfileSelectionMenu1))).player1ProfileOptions = true;
		((ProfileSelectionMenu2)GetComponent(typeof(ProfileSelectionMenu2))).player2ProfileOptions = true;
	}

	public virtual void SetupForTurboRankingOFF () {
		((ProfileSelectionMenu1)GetComponent(typeof(ProfileSelectionMenu1))).player1ProfileOptions = false;
		((ProfileSelectionMenu2)GetComponent(typeof(ProfileSelectionMenu2))).player2ProfileOptions = false;
	}

	/// <summary>
	/// A name without a profile gets one with every statistic 0.
	/// </summary>
	public virtual void SetNamesForThisMatch (string name1, string name2) {
		p1Name = name1;
		p2Name = name2;
		if (!profilesDic.ContainsKey(name1))
			profilesDic[name1] = new float[slots];
		if (!profilesDic.ContainsKey(name2))
			profilesDic[name2] = new float[slots];
	}

	/// <summary>
	/// The ranking scores given are the new totals. The winner is 1 or 2, or 0 for a draw.
	/// </summary>
	public virtual void New_ApplyScoresToProfiles (int winner, float p1RankingScore, float p2RankingScore, float p1Kills, float p2Kills, float p1Suicides, float p2Suicides) {
		if (!allowProfilesToLoadAndSave)
			return;
		profilesDic[p1Name][(int)cfg.iRankingScore] = p1RankingScore;
		profilesDic[p2Name][(int)cfg.iRankingScore] = p2RankingScore;
		AddMatch(winner, p1Kills, p2Kills, p1Suicides, p2Suicides);
	}

	/// <summary>
	/// The older scoring: the ranking scores given are this match's change, added to the totals.
	/// </summary>
	public virtual void ApplyScoresToProfiles (int winner, float p1RankingScore, float p2RankingScore, float p1Kills, float p2Kills, float p1Suicides, float p2Suicides) {
		if (!allowProfilesToLoadAndSave)
			return;
		profilesDic[p1Name][(int)cfg.iRankingScore] += p1RankingScore;
		profilesDic[p2Name][(int)cfg.iRankingScore] += p2RankingScore;
		AddMatch(winner, p1Kills, p2Kills, p1Suicides, p2Suicides);
	}

	void AddMatch (int winner, float p1Kills, float p2Kills, float p1Suicides, float p2Suicides) {
		AddPlayerMatch(profilesDic[p1Name], winner == 0 ? 0 : (winner == 1 ? 1 : -1), p1Kills, p1Suicides, p2Kills);
		AddPlayerMatch(profilesDic[p2Name], winner == 0 ? 0 : (winner == 2 ? 1 : -1), p2Kills, p2Suicides, p1Kills);
		RankProfiles();
		SaveProfiles();
	}

	// result: 1 won, -1 lost, 0 tied. A player dies by crashing or by the other's kills.
	void AddPlayerMatch (float[] stats, int result, float kills, float suicides, float killedByOther) {
		stats[(int)cfg.iGamesPlayed] += 1;
		if (result == 1) stats[(int)cfg.iGamesWon] += 1;
		else if (result == -1) stats[(int)cfg.iGamesLost] += 1;
		else stats[(int)cfg.iGamesTied] += 1;
		stats[(int)cfg.iKills] += kills;
		stats[(int)cfg.iTimesCrashed] += suicides;
		stats[(int)cfg.iTimesKilled] += killedByOther;
		stats[(int)cfg.iDeaths] += suicides + killedByOther;
	}

	/// <summary>
	/// A lap above 0 becomes the record in that slot when it beats the stored one or none is stored.
	/// </summary>
	public virtual void ApplyBestLapsToProfiles (float p1Lap, float p2Lap, float slot) {
		if (!allowProfilesToLoadAndSave)
			return;
		ApplyBestLap(profilesDic[p1Name], p1Lap, (int)slot);
		ApplyBestLap(profilesDic[p2Name], p2Lap, (int)slot);
		SaveProfiles();
	}

	void ApplyBestLap (float[] stats, float lap, int slot) {
		if (lap > 0 && (stats[slot] == 0 || lap < stats[slot]))
			stats[slot] = lap;
	}

	public virtual void DeleteProfile (string name) {
		profilesDic.Remove(name);
		RankProfiles();
		SaveProfiles();
	}

	public virtual void DeleteProfilesList () {
		profilesDic.Clear();
		SaveProfiles();
	}

	/// <summary>
	/// The names, highest ranking score first.
	/// </summary>
	public virtual List<string> NamesByRanking () {
		return profilesDic.OrderByDescending(p => p.Value[(int)cfg.iRankingScore]).ThenBy(p => p.Key).Select(p => p.Key).ToList();
	}

	void RankProfiles () {
		List<string> names = NamesByRanking();
		for (int i = 0; i < names.Count; i++)
			profilesDic[names[i]][(int)cfg.iRank] = i + 1;
	}

	public virtual void LoadProfiles () {
		profilesDic = new Dictionary<string, float[]>();
		foreach (string line in PlayerPrefs.GetString("Profiles").Split('\n')) {
			string[] fields = line.Split(new char[] { ',' }, slots);
			if (fields.Length < slots)
				continue;
			float[] stats = new float[slots];
			for (int i = 1; i < slots; i++)
				stats[i] = float.Parse(fields[i - 1], CultureInfo.InvariantCulture);
			profilesDic[fields[slots - 1]] = stats;
		}
	}

	public virtual void SaveProfiles () {
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, float[]> profile in profilesDic)
			lines.Add(string.Join(",", profile.Value.Skip(1).Select(v => v.ToString("R", CultureInfo.InvariantCulture)).ToArray()) + "," + profile.Key);
		PlayerPrefs.SetString("Profiles", string.Join("\n", lines.ToArray()));
	}
}
