using System;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil.RandomizerRules;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// The hearts of a game: each lost life hides the last heart still shown.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        public SpriteRenderer[] hearts;
        public int _currentLifes;

        void Awake()
        {
            _currentLifes = hearts.Length;
        }

        /// <summary>
        /// Takes one life, if any is left, and returns the lives left.
        /// </summary>
        public int decreaseLifes()
        {
            if (_currentLifes > 0)
            {
                _currentLifes--;
                hearts[_currentLifes].enabled = false;
            }
            return _currentLifes;
        }
    }

    /// <summary>
    /// Draws whole numbers from min to max inclusive, or the indices of an array. The bool of the
    /// constructors is autoReset: a pool drawn empty without repeats fills again by itself.
    /// </summary>
    public class Randomizer
    {
        public RandomRule randomRule;

        public Randomizer(int min, int max, bool autoReset) : this(new RandomRule(), min, max, autoReset)
        {
        }

        public Randomizer(Array items, bool autoReset) : this(0, items.Length - 1, autoReset)
        {
        }

        Randomizer(RandomRule rule, int min, int max, bool autoReset)
        {
            randomRule = rule;
            rule.Setup(min, max, autoReset);
        }

        public static Randomizer CreateRandomizer<TRule>(Array items, bool autoReset) where TRule : RandomRule, new()
        {
            return new Randomizer(new TRule(), 0, items.Length - 1, autoReset);
        }

        /// <summary>
        /// With canRepeat any value of the range; without it a value not given since the last reset.
        /// </summary>
        public int getRandom(bool canRepeat)
        {
            return randomRule.getRandom(canRepeat);
        }
    }
}

namespace EduUtils.GameUtil.RandomizerRules
{
    /// <summary>
    /// The pool of values a Randomizer draws from.
    /// </summary>
    public class RandomRule
    {
        int min;
        int max;
        bool autoReset;
        int lastBlock = -1;
        readonly List<int> pool = new List<int>();

        internal void Setup(int min, int max, bool autoReset)
        {
            this.min = min;
            this.max = max;
            this.autoReset = autoReset;
            Reset();
        }

        public bool hasNumbersLeft()
        {
            return pool.Count > 0;
        }

        public void Reset()
        {
            pool.Clear();
            for (int i = min; i <= max; i++)
            {
                pool.Add(i);
            }
        }

        /// <summary>
        /// The value given last.
        /// </summary>
        public int getLastBlock()
        {
            return lastBlock;
        }

        public virtual int getRandom(bool canRepeat)
        {
            if (canRepeat)
            {
                lastBlock = UnityEngine.Random.Range(min, max + 1);
                return lastBlock;
            }
            if (!hasNumbersLeft() && autoReset)
            {
                Reset();
            }
            if (!hasNumbersLeft())
            {
                throw new InvalidOperationException("Randomizer: every value of " + min + ".." + max + " was drawn");
            }
            int index = UnityEngine.Random.Range(0, pool.Count);
            lastBlock = pool[index];
            pool.RemoveAt(index);
            return lastBlock;
        }
    }

    /// <summary>
    /// Gives every value once, then fills its pool again, so it draws for the whole game.
    /// </summary>
    public class SemiRandom : RandomRule
    {
        public override int getRandom(bool canRepeat)
        {
            if (!hasNumbersLeft())
            {
                Reset();
            }
            return base.getRandom(canRepeat);
        }
    }
}
