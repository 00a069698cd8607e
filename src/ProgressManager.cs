/*
 * Owns the PresistantProgress object and updates it every frame once LoadProgress has created it.
 * Play time is added to the progress in 10-second steps. A countdown in unscaled time triggers an
 * autosave every 60 seconds. The Saving flag stops a second save from starting, and the countdown
 * is reset only when a save completes.
 */
namespace RallaLia.DiceBreaker
{
using Core;
using System;
using UnityEngine;

public class ProgressManager : Singleton<ProgressManager>
{
	private const float AUTO_SAVE_DELAY = 60f;
	private const int _gameTimeUpdateDelay = 10;

	private bool _autoSaveEnabled = true;
	private float _untilNextAutosave = AUTO_SAVE_DELAY;
	public Texture2D SaveCoverImage;
	private bool _saving;

	private float _gameTimeCounter;



	public PresistantProgress Progress { get; private set; }

	public bool AutoSaveEnabled
	{
		get { return _autoSaveEnabled; }
		set
		{
			// Toggling autosave in either direction restarts the full 60-second wait.
			_untilNextAutosave = AUTO_SAVE_DELAY;
			_autoSaveEnabled = value;
		}
	}

	public bool Saving
	{
		get { return _saving; }
		private set
		{
			_saving = value;
		}
	}

	public void Update()
	{
		if (Progress != null)
		{
			UpdateTotalTimePlayed();
			UpdateAutoSave();
		}
	}

	private void UpdateAutoSave()
	{
		if (AutoSaveEnabled && !Saving)
		{
			// Unscaled time keeps the autosave countdown running when Time.timeScale is changed.
			_untilNextAutosave -= Time.unscaledDeltaTime;
			if (_untilNextAutosave <= 0f)
			{
				TrySave();
			}
		}
	}

	private void UpdateTotalTimePlayed()
	{
		_gameTimeCounter += Time.deltaTime;
		// The loop handles long frames. A counter of 9.5 plus a delta of 11 gives 20.5, which adds
		// two 10-second steps and leaves 0.5.
		while (_gameTimeCounter >= _gameTimeUpdateDelay)
		{
			_gameTimeCounter -= _gameTimeUpdateDelay;
			Progress.TotalTimePlayed = Progress.TotalTimePlayed.Add(new TimeSpan(0, 0, _gameTimeUpdateDelay));
		}
	}

	public void TrySave()
	{
		if (!Saving)
		{
			Saving = true;
			Progress.SaveGame(() =>
			{
				// Saving stays true until this runs, so UpdateAutoSave pauses the countdown during
				// the save.
				_untilNextAutosave = AUTO_SAVE_DELAY;
				Saving = false;
			});
		}
		else
		{
			// A save request made while a save is still in progress writes a backup instead.
			Progress.SaveGameBackup();
		}
	}

	public void LoadProgress(Action callback)
	{
		//load default progress here
		Progress = new PresistantProgress(new BalanceData(), SaveCoverImage);

		Progress.LoadProgress(callback);
	}
}

}
