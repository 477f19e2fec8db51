using System;

namespace PaperManagementApplication
{
    /// <summary>
    /// Base class that represents a unit or dimension and conversion functions to other units.
    /// </summary>
    public abstract class Unit : IComparable
    {
        /// <summary>
        /// Sets a value, expecting that the value is a unit of the same type as this instance.
        /// </summary>
        /// <param name="value">Value that represents a unit</param>
        public abstract void Set(decimal value);

        /// <summary>
        /// Sets a value, expecting any unit type
        /// </summary>
        /// <param name="value">Value that represents a unit as a Unit-derived class</param>
        public abstract void Set(Unit value);
        
        /// <summary>
        /// Converts the underlying value of this instance to decimal
        /// </summary>
        /// <returns>Converted value</returns>
        public abstract decimal ToDecimal();
		
	    /// <summary>
		/// Converts the underlying value of this instance to a string
		/// </summary>
		/// <returns>The converted value</returns>
		public abstract override string ToString();

        /// <summary>
        /// Converts the underlying value to a string using a specified format
        /// </summary>
        /// <param name="format">A .NET formatting string to use.</param>
        /// <returns>The formatted value</returns>
        public abstract string ToString(string format);
	
        /// <summary>
        /// Static method to compare two dimensions by converting both to millimeters and comparing results
        /// </summary>
        /// <param name="left">A Unit-derived object</param>
        /// <param name="right">A Unit-derived object</param>
        /// <returns>True if left greater than right</returns>
        public static bool operator > (Unit left, Unit right)
        {
            // Delegates to CompareTo, so different units can be compared, e.g. Inch against
            // Millimeter. A null left operand throws NullReferenceException.
            return (left.CompareTo(right) > 0);
	    }

        /// <summary>
        /// Static method to compare two dimensions by converting both to millimeters and comparing results
        /// </summary>
        /// <param name="left">A Unit-derived object</param>
        /// <param name="right">A Unit-derived object</param>
        /// <returns>True if left less than right</returns>
        public static bool operator < (Unit left, Unit right)
        {
            // Same rules as operator >, with the sign reversed.
            return (left.CompareTo(right) < 0);
	    }

        /// <summary>
        /// Both sides are converted to millimetres and compared as exact decimals. Any rounding
        /// inside UnitConversion therefore decides whether equal lengths given in different units
        /// compare as equal.
        /// </summary>
        public int CompareTo(object obj) 
        {
            // A null obj fails this test and then throws NullReferenceException at obj.ToString(),
            // not ArgumentException.
            if (!(obj is Unit))
            {
                throw new ArgumentException(obj.ToString() + " is not an " + typeof(Unit).ToString());
            }

            // The conversion relies on Millimeter.Set(Unit). A Unit subclass other than
            // Millimeter, Inch or Point converts to 0 mm.
            Millimeter d1 = new Millimeter(this);
            Millimeter d2 = new Millimeter(obj as Unit);

            return decimal.Compare(d1.ToDecimal(), d2.ToDecimal());
	    }

        /// <summary>
        /// Equality comparison
        /// </summary>
        /// <param name="obj">Any object</param>
        /// <returns>True if obj is a Unit of the same length, otherwise the base comparison</returns>
        public override bool Equals(object obj) 
        {
            if (obj is Unit)
            {
                // Equality is by converted length, so a Point and a Millimeter can be equal even
                // though their stored decimals differ.
                return this.CompareTo(obj) == 0;
            }
            else
            {
                // Non-Unit objects fall back to reference equality from object.
                return base.Equals (obj);
            }
        }
	
        /// <summary>
        /// Hash code 
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() 
        {
            // From the length in millimetres, as Equals compares, so equal lengths in different
            // units hash alike.
            return new Millimeter(this).ToDecimal().GetHashCode();
	    }
    
	    /// <summary>
	    /// Symbol as a string (as used in vocabulary).
	    /// </summary>
	    public abstract string Symbol
	    {
		    get;
	    }
    }

    /// <summary>
    /// Class that represents units in millimeters (see http://www.bipm.fr/en/si/si_brochure/chapter2/2-1/2-1-4/mm.html)
    /// </summary>
    public class Millimeter : Unit
    {
        /// <summary>
        /// Stored unrounded in millimetres; rounding happens only in ToString().
        /// </summary>
        private decimal _value;

	    /// <summary>
	    /// Sets the underlying value to a value as a decimal.
	    /// </summary>
	    /// <param name="value">Value as a decimal</param>
	    public Millimeter(decimal value)
	    {
		    // Both constructors go through Set, so conversion rules live in one place.
		    this.Set(value);
	    }

        /// <summary>
        /// Sets the underlying value to a value as a <see cref="Unit"/>.
        /// </summary>
        /// <param name="value">Value as a <see cref="Unit"/></param>
        public Millimeter(Unit value)
	    {
		    this.Set(value);
	    }

        /// <summary>
        /// Set the underlying type to value as a decimal that represents millimeters.
        /// </summary>
        /// <param name="value">Value that represents millimeters.</param>
        public override void Set(decimal value)
        {
            this._value = value;
        }

        /// <summary>
        /// Sets the underlying type to a value as a <see cref="Unit"/>.  Performs conversion if the <see cref="Unit"/> is not a Millimeter.
        /// </summary>
        /// <param name="value"></param>
        public override void Set(Unit value)
        {
            // Only the three known subclasses are handled. Any other Unit leaves _value unchanged,
            // which is 0 when called from the constructor.
            if (value is Millimeter)
            {
                this._value = value.ToDecimal();
            }
            else if (value is Inch)
            {
                this._value = UnitConversion.MmFromInch(value.ToDecimal());
            }
            else if (value is Point)
            {
                this._value = UnitConversion.MmFromPt(value.ToDecimal());
            }
        }

	    /// <summary>
	    /// Returns the underlying value as a decimal.
	    /// </summary>
	    /// <returns>A decimal representing the underlying value.</returns>
	    public override decimal ToDecimal()
	    {
		    return _value;
	    }

	    /// <summary>
	    /// Returns the underlying value as a string.
	    /// </summary>
	    /// <returns>A string representing the underlying value.</returns>
        public override string ToString()
        {
            // Round the value to zero decimal places, then print out with two decimal places.
            return decimal.Round(this._value, 0).ToString("n2");
        }

	    /// <summary>
	    /// Returns the underlying value as a string, with the format of the value determined by the argument.
	    /// </summary>
	    /// <param name="format">A string that defines the format of the output for this object.</param>
	    /// <returns>A string using the specified format.</returns>
	    public override string ToString(string format)
	    {
		    // The format is applied to the unrounded value, unlike ToString(), which rounds first.
		    return this._value.ToString(format);
	    }

        /// <summary>
        /// Symbol used to indicates millimeters 
        /// </summary>
        public override string Symbol
        {
            get { return "mm"; }
        }
    }

    /// <summary>
    /// Class that represents units in inches (see http://www.bipm.fr/en/si/si_brochure/chapter2/2-1/2-1-5/in.html)
    /// </summary>
    public class Inch : Unit
    {
        /// <summary>
        /// Stored unrounded in inches; ToString() rounds to two places.
        /// </summary>
        private decimal _value;

	    /// <summary>
	    /// Sets the underlying value to a value as a decimal.
	    /// </summary>
	    /// <param name="value">Value as a decimal</param>
	    public Inch(decimal value)
	    {
		    this.Set(value);
	    }

	    /// <summary>
	    /// Sets the underlying value to a value as a <see cref="Unit"/>.  Performs conversion if <paramref name="value"/> is not already inches.
	    /// </summary>
	    /// <param name="value">Value as a <see cref="Unit"/>,  </param>
        public Inch(Unit value)
	    {
		    this.Set(value);
	    }

        /// <summary>
        /// Set the underlying type to value as a decimal that represents inches.
        /// </summary>
        /// <param name="value">Value that represents inches.</param>
        public override void Set(decimal value)
        {
            this._value = value;
        }

        /// <summary>
        /// Sets the underlying type to a value as a <see cref="Unit"/>.  Performs conversion if the <see cref="Unit"/> is not an Inch.
        /// </summary>
        /// <param name="value">Value as a <see cref="Unit"/></param>
        public override void Set(Unit value)
        {
            if (value is Inch)
            {
                this._value = value.ToDecimal();
            }
            else if (value is Millimeter)
            {
                this._value = UnitConversion.InchFromMm(value.ToDecimal());
            }
            else if (value is Point)
            {
                this._value = UnitConversion.InchFromPt(value.ToDecimal());
            }
        }

	    /// <summary>
	    /// Returns the underlying value as a decimal.
	    /// </summary>
	    /// <returns>A decimal representing the underlying value.</returns>
	    public override decimal ToDecimal()
	    {
		    return _value;
	    }

	    /// <summary>
	    /// Returns the underlying value as a string.
	    /// </summary>
	    /// <returns>A string representing the underlying value.</returns>
        public override string ToString()
        {
            //Round the value to two decimal places, then print out with trailing zero display
            return decimal.Round(this._value, 2).ToString("n2");
        }

	    /// <summary>
	    /// Returns the underlying value as a string, with the format of the value determined by the argument.
	    /// </summary>
	    /// <param name="format">A string that defines the format of the output for this object.</param>
	    /// <returns>A string using the specified format.</returns>
	    public override string ToString(string format)
	    {
		    return this._value.ToString(format);
	    }	


        /// <summary>
        /// Symbol used to indicate inches 
        /// </summary>
        public override string Symbol
        {
            // The inch symbol is a single double-quote character.
            get { return "\""; }
        }
    }

    /// <summary>
    /// Class that represents units in points (1/72 of an inch) (see http://www.bipm.fr/en/si/si_brochure/chapter4/4-7.html)
    /// </summary>
    public class Point : Unit
    {
        /// <summary>
        /// Stored unrounded in points, with no rounding applied on display.
        /// </summary>
        private decimal _value;

	    /// <summary>
	    /// Sets the underlying value to a value as a decimal.
	    /// </summary>
	    /// <param name="value">Value as a decimal</param>
        public Point(decimal value)
        {
            this.Set(value);
        }

	    /// <summary>
	    /// Sets the underlying value to a value as a <see cref="Unit"/>. Performs conversion if <paramref name="value"/> is not already Points.
	    /// </summary>
	    /// <param name="value">Value as a <see cref="Unit"/></param>
        public Point(Unit value)
	    {
		    this.Set(value);
	    }

        /// <summary>
        /// Set the underlying type to value as a decimal that represents points.
        /// </summary>
        /// <param name="value">Value that represents points.</param>
        public override void Set(decimal value)
        {
            this._value = value;
        }

        /// <summary>
        /// Sets the underlying type to a value as a <see cref="Unit"/>.  Performs conversion if the <see cref="Unit"/> is not a Point.
        /// </summary>
        /// <param name="value">Value as a <see cref="Unit"/></param>
        public override void Set(Unit value)
        {
            if (value is Point)
            {
                this._value = value.ToDecimal();
            }
            else if (value is Millimeter)
            {
                this._value = UnitConversion.PtFromMm(value.ToDecimal());
            }
            else if (value is Inch)
            {
                this._value = UnitConversion.PtFromInch(value.ToDecimal());
            }
        }

	    /// <summary>
	    /// Returns the underlying value as a decimal.
	    /// </summary>
	    /// <returns>A decimal representing the underlying value.</returns>
	    public override decimal ToDecimal()
	    {
		    return _value;
	    }

	    /// <summary>
	    /// Returns the underlying value as a string.
	    /// </summary>
	    /// <returns>A string representing the underlying value.</returns>
        public override string ToString()
        {
            // Trailing 0s of the fraction are dropped, and the decimal character with them when
            // nothing is left after it: 12.50m prints "12.5", 720.0m and 720m print "720". The
            // separator comes from the current culture.
            return this._value.ToString("0.############################");
        }

	    /// <summary>
	    /// Returns the underlying value as a string, with the format of the value determined by the argument.
	    /// </summary>
	    /// <param name="format">A string that defines the format of the output for this object.</param>
	    /// <returns>A string using the specified format.</returns>
	    public override string ToString(string format)
	    {
		    return this._value.ToString(format);
	    }	

        /// <summary>
        /// Symbol used to indicate points 
        /// </summary>
        public override string Symbol
        {
            get { return "pt"; }
        }
    }
}
