/// <summary>
/// This class deals with level design approach.Various levels are 
/// designed in this class.This class incurporates the enemy attack pattern strategy,from where the
/// enemy tanks and other enemies to be instanstiated for combat is decided.
/// This resulting in reusing of functions effective over multiple levels.
/// </summary>


/**
 * A level manager focused on determining the 
 * enemy spawn pattern based on the levels.
 * 
 * Monobehaviour is not inherited by this class.
 *
 */ 

using UnityEngine;
public class LevelManager
{
	private const int ENEMY_T1 = 1; // Crew only
	private const int ENEMY_T2 = 2; // Tanks
	private const int ENEMY_T3 = 3; // Copters
	private const int ENEMY_T4 = 4; // Commandos
	private const int ENEMY_BOSS = 5; // Boss
	
	private float mTotalEnemyUnits;
	private float mEnemyUnitsT1;
	private float mEnemyUnitsT2;
	private float mEnemyUnitsT3;
	private float mEnemyUnitsT4;
	
	private float mEnemyRangeT1;
	private float mEnemyRangeT2;
	private float mEnemyRangeT3;
	private float mEnemyRangeT4;
	private float mEnemySquadRange;
	
	private float mHealthT1; // Soldiers
	private float mHealthT2; // Tanks
	private float mHealthT3; // Copters
	private float mHealthT4; // Commandos
	private float mHealthBoss; // Boss
	
	private int mTotalSquads; // Squads
	private int mSquadSize; // Size
	
	private int mSquadsT1; // Crew squads
	private int mSquadsT2; // Tank squads
	private int mSquadsT3; // Copter squads
	private int mSquadsT4; // Commando squads
	
	private int[] mSquadArray;
	
	public int mCurrentLevel = 1;

	private int mCurrentLevelTotalEnemies;	// Ensure that more enemies are NOT spawned
	private bool mBossStatus;								// Boss stage on every 10th level
	
	public LevelManager()
	{
		mCurrentLevel = PreferenceManager.getLevelNumber();
		calculateEnemyAttackStrategy();
		mCurrentLevelTotalEnemies = (int)(mTotalEnemyUnits-mTotalSquads+mTotalSquads*mSquadSize)/2;
		//To determine whether to spawn Boss or not
		if(mCurrentLevel%10==0)
			mBossStatus = true;
		else
			mBossStatus = false;
	}

	public LevelManager(int levelNumber){
		mCurrentLevel = levelNumber;
		calculateEnemyAttackStrategy();
		mCurrentLevelTotalEnemies = (int)(mTotalEnemyUnits-mTotalSquads+mTotalSquads*mSquadSize);
		//To determine whether to spawn Boss or not
		if(mCurrentLevel%10==0)
			mBossStatus = true;
		else
			mBossStatus = false;

		Debug.Log (mCurrentLevelTotalEnemies);
	}
	
	#region Functions to get Enemy count
	
	/**
	 * Method to get remaining soldier count
	 */
	public float getEnemySoldierCount()
	{
		return mEnemyUnitsT1;
	}
	
	/**
	 * Method to get remaining commando count
	 */
	public float getEnemyCommandoCount()
	{
		return mEnemyUnitsT4;
	}
	
	/**
	 * Method to get remaining tank count
	 */
	public float getEnemyTankCount()
	{
		return mEnemyUnitsT2;
	}
	
	/**
	 * Method to get remaining copter count
	 */
	public float getEnemyCopterCount()
	{
		return mEnemyUnitsT3;
	}
	
	#endregion
	
	#region Calculate Attack Strategies
	private void airshooterEnemyStrategy()
	{
		
	}
	
	/**
	 * method to design the enemy attack strategy.It will be calculated as per the change in mCurrentLevel
	 */
	private void calculateEnemyAttackStrategy()
	{
		int levelMod = mCurrentLevel%100;
		
		// Enemy units
		mEnemyUnitsT1 = ((mCurrentLevel-1)%5) + 26;
		mSquadsT1 = (int)(5 + Mathf.Floor(levelMod/20));
		if(levelMod >5)
			mEnemyUnitsT2 = ((mCurrentLevel-1)%5) + 5;
		else if (levelMod >10)
			mEnemyUnitsT2 = 2;

		if(mCurrentLevel>10)
			mEnemyUnitsT3 = ((mCurrentLevel-1)%5) + 2;
		
		if(mCurrentLevel>15)
		{
			mEnemyUnitsT4 = ((mCurrentLevel-1)%5) + 1;
			mSquadsT4 = (int)(2 + Mathf.Floor(levelMod/20));
		}
		
		mSquadSize = mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4;

		mSquadArray = new int[mSquadSize];
		for(int i = 0; i < mSquadsT1; i++)
			mSquadArray[i] = ENEMY_T1;
		for(int i = mSquadsT1; i < mSquadsT1 + mSquadsT2; i++)
			mSquadArray[i] = ENEMY_T2;
		for(int i = mSquadsT1+mSquadsT2; i < mSquadsT1 + mSquadsT2 + mSquadsT3; i++)
			mSquadArray[i] = ENEMY_T3;
		for(int i = mSquadsT1 + mSquadsT2 + mSquadsT3; i < mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4; i++)
			mSquadArray[i] = ENEMY_T4;

		// SQUADS
		if(mCurrentLevel>1)
			mTotalSquads = 2 + ((levelMod%20)/5);
		else
			mTotalSquads = 1 + ((levelMod%20)/5);
		
		mTotalEnemyUnits = mEnemyUnitsT1+mEnemyUnitsT2+mEnemyUnitsT3+mEnemyUnitsT4+mTotalSquads;

		calculateEnemyHealth();
	}
	#endregion
	
	#region Determine Health
	private void calculateEnemyHealth()
	{
		// Hard-coded values
		mHealthT1 = 10;
		// 1% increase for every level
		for(int i = 0; i < mCurrentLevel; i++)
			mHealthT1 *= 1.01f;
		
		mHealthT2 = 100;
		// 1% increase for every level
		for(int i = 0; i < mCurrentLevel-5; i++)
			mHealthT2 *= 1.01f;
		
		mHealthT3 = 80;
		// 1% increase for every level
		for(int i = 0; i < mCurrentLevel-10; i++)
			mHealthT3 *= 1.01f;
		
		mHealthT4 = 200;
		// 1% increase for every level
		for(int i = 0; i < mCurrentLevel-15; i++)
			mHealthT4 *= 1.01f;

		mHealthBoss = 400 + (mCurrentLevel/10)*100;
	}
	#endregion
	
	#region Spawn Strategies
	public int generateEnemySpawnId()
	{
		int id = 0;
		mTotalEnemyUnits = mEnemyUnitsT1+mEnemyUnitsT2+mEnemyUnitsT3+mEnemyUnitsT4+mTotalSquads;
		if(mTotalEnemyUnits > 0)
		{
			// Randomize
			if(mCurrentLevel>1)
			{
				int rand = Zaltarex.SampleClassLibrary.Methods.getRandomNumber(1000);
				// RANGE CALCULATION ===============================================================================================
				mEnemyRangeT1 = (mEnemyUnitsT1/mTotalEnemyUnits)*1000;
				mEnemyRangeT2 = mEnemyRangeT1 + (mEnemyUnitsT2/mTotalEnemyUnits)*1000;
				mEnemyRangeT3 = mEnemyRangeT2 + (mEnemyUnitsT3/mTotalEnemyUnits)*1000;
				mEnemyRangeT4 = mEnemyRangeT3 + (mEnemyUnitsT4/mTotalEnemyUnits)*1000;
				mEnemySquadRange = mEnemyRangeT4 + (mTotalSquads/mTotalEnemyUnits)*1000;
				
				Debug.Log (rand);
				Debug.Log ("T1 " + mEnemyRangeT1 + " T2 " + mEnemyRangeT2 + " T3 " + mEnemyRangeT3 + " T4 " + mEnemyRangeT4);
				
				if(rand < mEnemyRangeT1)
				{
					id = ENEMY_T1;
					mEnemyUnitsT1--;
				}
				else if(rand >= mEnemyRangeT1 && rand < mEnemyRangeT2)
				{
					id = ENEMY_T2;
					mEnemyUnitsT2--;
				}
				else if(rand >= mEnemyRangeT2 && rand < mEnemyRangeT3)
				{
					id = ENEMY_T3;
					mEnemyUnitsT3--;
				}
				else if(rand >= mEnemyRangeT3 && rand < mEnemyRangeT4)
				{
					id = ENEMY_T4;
					mEnemyUnitsT4--;
				}
				else if(rand >= mEnemyRangeT4 && rand < mEnemySquadRange)
				{
					id = -1;//Call Squad method
					mTotalSquads--;
				}
			}
			else
			{
				if(mEnemyUnitsT1 > 5)
				{
					id = ENEMY_T1;
					mEnemyUnitsT1--;
				}
				else if(mTotalSquads>0)
				{
					id=-1;
					mTotalSquads--;
				}
				else if(mEnemyUnitsT2>0)
				{
					id = ENEMY_T2;
					mEnemyUnitsT2--;
				}
				else if(mEnemyUnitsT3>0)
				{
					id = ENEMY_T3;
					mEnemyUnitsT3--;
				}
				else if(mEnemyUnitsT4>0)
				{
					id = ENEMY_T4;
					mEnemyUnitsT4--;
				}
				else 
				{
					id = ENEMY_T1;
					mEnemyUnitsT1--;
				}
			}
			
		}
		else
		{
			id = 0;
		}
		
		return id;
	}
	
	public float getEnemyHealth(int pEnemyType)
	{
		switch(pEnemyType)
		{
		case 1:
			return mHealthT1;
		case 2:
			return mHealthT2;
		case 3:
			return mHealthT3;
		case 4:
			return mHealthT4;
		case 5:
			return mHealthBoss;
		default:
			return 0;
		}
	}

	public int calculateStagebonus(float healthPercent)
	{
		int bonus = 2;
		if(healthPercent >= 70)
			bonus += 2;
		
		if(getBossStatus())
			bonus += 4;
		
		return bonus;
	}

	public int calculateStageCompletionCash ()
	{
		float hiddenBonus = Zaltarex.SampleClassLibrary.Methods.getRandomNumber(500,700)/1000f;
		float total = Constants.kill_count_copter*getEnemyHealth(ENEMY_T3) + Constants.kill_count_tank*getEnemyHealth(ENEMY_T2) + Constants.kill_count_soldier*getEnemyHealth(ENEMY_T1);
		int bonuscash =(int) (hiddenBonus*total);
		if(getBossStatus())
			bonuscash += (int)getEnemyHealth(ENEMY_BOSS);
		
		return bonuscash;
	}

	public int[] getEnemySquad()
	{
		return mSquadArray;
	}
	#endregion
	
	public void loadNextLevel()
	{
		mCurrentLevel++;
		PreferenceManager.setLevelNumber(mCurrentLevel);
	}

	#region Getter and Setter Methods
	public int getCurrentLevel ()
	{
		return mCurrentLevel;
	}

	public void setCurrentLevel (int mCurrentLevel)
	{
		this.mCurrentLevel = mCurrentLevel;
	}

	public int getCurrentLevelTotalEnemies ()
	{
		return mCurrentLevelTotalEnemies;
	}

	public void setCurrentLevelTotalEnemies (int mCurrentLevelTotalEnemies)
	{
		this.mCurrentLevelTotalEnemies = mCurrentLevelTotalEnemies;
	}

	public bool getBossStatus ()
	{
		return mBossStatus;
	}

	public void setBossStatus (bool mBossStatus)
	{
		this.mBossStatus = mBossStatus;
	}

	public float getTotalEnemyUnits ()
	{
		return mTotalEnemyUnits;
	}

	public void setTotalEnemyUnits (float mTotalEnemyUnits)
	{
		this.mTotalEnemyUnits = mTotalEnemyUnits;
	}

	#endregion
}
