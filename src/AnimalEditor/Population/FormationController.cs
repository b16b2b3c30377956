/*
 * Holds a set of transforms and the formation that places them: Reset lays the transforms out
 * through the formation, and Rebuild may swap in a new formation of the same count. Custom
 * position calls pass straight through to the current formation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Formation;
using UnityEngine;

namespace AnimalEditor.Population
{
    public class FormationController
    {
        IFormation _formation;
        public IFormation Formation => _formation;

        private readonly List<Transform> _transformList;

        public FormationController(IFormation formation, IEnumerable<Transform> transforms)
        {
            _formation = formation;
            _transformList = new List<Transform>(transforms);
        }

        /// <summary>
        /// Swaps only when the new formation has the same Count; otherwise the old one stays and
        /// false is returned.
        /// </summary>
        public bool Rebuild(IFormation formation)
        {
            if (_formation.Count == formation.Count)
            {
                _formation = formation;
                return true;
            }
            return false;
        }

        public void SetCustomPosition(Transform transform, Vector3 position)
        {
            _formation?.SetCustomPosition(transform, position);
        }

        public void ClearCustomPosition()
        {
            _formation?.ClearCustoms();
        }

        public void Reset()
        {
            if (_formation == null)
            {
                return;
            }

            // Stops at the shorter of the two, so extra transforms or extra slots are left
            // untouched.
            for (int index = 0; index < Math.Min(_transformList.Count, _formation.Count); ++index)
            {
                _formation?.Apply(_transformList[index], index);
            }
        }
    }
}
