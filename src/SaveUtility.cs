/*
 * Records stage progress in the shared save data, using StageManager's current stage number as the
 * index into SaveManager.Instance.Stage. StageClear marks a first clear, releases the next stage
 * and writes the save. A repeat clear keeps only the lowest retry count.
 */
using UnityEngine;

public static class SaveUtility {

	public static void StageClear ()
	{
		int stageNo = StageManager.Instance.StageNo;

		// On a first clear, this run's retry count is stored as it is, and the following stage is
		// released unless this is the last one.
		if (SaveManager.Instance.Stage[stageNo].IsClear == false)
		{
			SaveManager.Instance.Stage[stageNo].IsClear = true;
			SaveManager.Instance.Stage[stageNo].RetryCount = GameManager.RetryCount;

			if (stageNo != StageManager.Instance.StageMax)
			{
				SaveManager.Instance.Stage[stageNo + 1].IsReleased = true;
			}
		} else {
			SaveManager.Instance.Stage[stageNo].IsGrow = false;

			// On a repeat clear, only a smaller retry count replaces the stored one, e.g. stored 5
			// and current 3 becomes 3.
			if (SaveManager.Instance.Stage[stageNo].RetryCount > GameManager.RetryCount)
				SaveManager.Instance.Stage[stageNo].RetryCount = GameManager.RetryCount;
		}

		SaveManager.Instance.Save();
	}

	public static void ReleaseStage()
	{
		int stageNo = StageManager.Instance.StageNo;

		// Releases the four stages after the current one, e.g. stage 4 releases 5 through 8; this
		// method does not write the save.
		for (int i = stageNo + 1; i <= (stageNo + 4); ++i)
		{
			SaveManager.Instance.Stage[i].IsReleased = true;
		}
	}

	public static bool IsKeyStage()
	{
		bool isKeyStage = false;

		// Key stages are multiples of 4 other than the last stage, e.g. 4, 8 and 12.
		if (
			StageManager.Instance != null &&
			SaveManager.Instance != null &&
			StageManager.Instance.StageNo != StageManager.Instance.StageMax &&
			StageManager.Instance.StageNo % 4 == 0
		)
		{
			isKeyStage = true;
		}

		return (isKeyStage);
	}

	public static int GetClearStageNum()
	{
		int clear_num = 0;

		// Index 0 is skipped; stages are numbered from 1 to StageMax.
		for (int i = 1; i <= StageManager.Instance.StageMax; ++i)
		{
			if (SaveManager.Instance.Stage[i].IsClear == true)
				clear_num++;
		}

		return clear_num;
	}
}
