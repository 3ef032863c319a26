using System.Collections.Generic;
using SampleServerCommunicationClient.Bo;
using UnityEngine;

// The leaderboard screen: this month's best gangs one per row, the news and the month's time left.
public class LeaderboardViewHandler : MonoBehaviour
{
	public TextMesh[] rows;
	public TextMesh newsText;
	public GenericTimer monthTimer;
	List<gangBO> monthly;

	public void SetupLeaderboard(LeaderBoard board, int remainingSeconds, List<gangBO> monthlyBoard, int leaderboardType, List<LeaderBoardNewsBo> news)
	{
		monthly = monthlyBoard ?? new List<gangBO>();
		monthTimer.RemainingSeconds = remainingSeconds;
		newsText.text = news == null ? "" : string.Join("\n", news.ConvertAll(n => n.text).ToArray());
		OnMonthlyPressed();
	}

	public void OnMonthlyPressed()
	{
		for (int i = 0; i < rows.Length; i++)
		{
			if (monthly == null)
				rows[i].text = i == 0 ? "Leaderboard not available" : "";
			else
				rows[i].text = i < monthly.Count ? (i + 1) + ". " + monthly[i].name + "  " + monthly[i].killPoints : "";
		}
	}
}
