/*
 * Defines the exceptions for unit parsing failures and for enum fields that lack the unit
 * attribute, both thrown by the unit types.
 */
using System;

namespace Calsaria.Support.Units
{
    // Exceptions
    public class UnitParseException : Exception
    {
        public UnitParseException() : base()
        {
            
        }

        public UnitParseException(string message) : base(message)
        {

        }
    }
    public class UnitAttributeException : Exception
    {
        public UnitAttributeException(string message) : base(message)
        {

        }
    }
    
}
