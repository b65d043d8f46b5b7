/*
 * Adjusts an input number by a configured value, either replacing it, adding to it or multiplying
 * it.
 */
using System;
using UnityEngine;

namespace Undying
{
    public enum ValueConfigType
    {
        Override,
        Add,
        Multiply
    }

    [Serializable]
    public class ValueModifier
    {
        /// <summary>
        /// The defaults Multiply and 1 make a new modifier return its input unchanged.
        /// </summary>
        public ValueConfigType type = ValueConfigType.Multiply;
        public float value = 1f;
        
        /// <summary>
        /// With input 10 and value 2, Add gives 12, Multiply gives 20 and Override gives 2; any
        /// value outside the three members returns 10.
        /// </summary>
        public float WrapValue(float input)
        {
            switch (type)
            {
                case ValueConfigType.Override:
                    return value;
                case ValueConfigType.Add:
                    return input + value;
                case ValueConfigType.Multiply:
                    return input * value;
                default:
                    return input;
            }
        }
    }
}
