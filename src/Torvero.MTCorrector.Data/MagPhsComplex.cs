using System;
using System.Numerics;
using System.Diagnostics;

namespace Torvero.MTCorrector.Data
{
    /// <summary>
    /// Represents an immutable Magnitude-Phase complex number.
    /// </summary>
    [DebuggerDisplay("\\{ {Magnitude}; {Phase} \\}")]
    public struct MagPhsComplex
    {
        /// <summary>
        /// Represents the complex value of zero.
        /// </summary>
        public static readonly MagPhsComplex Empty = new MagPhsComplex();
        /// <summary>
        /// Gets the Magnitude value.
        /// </summary>
        public float Magnitude { get; private set; }
        /// <summary>
        /// Gets the Phase value.
        /// </summary>
        public float Phase { get; private set; }
        /// <summary>
        /// Initializes a new instance of <see cref="MagPhsComplex"/> from the specified magnitude and phase.
        /// </summary>
        /// <param name="mag">The magnitude value.</param>
        /// <param name="phs">The phase value.</param>
        public MagPhsComplex(float mag, float phs)
            : this()
        {
            // Values are stored without normalization: a negative magnitude or a phase outside
            // [−π, π] is kept as given, and operator * and Sqrt carry it through.
            Magnitude = mag;
            Phase = phs;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="MagPhsComplex"/> structure from the
        /// cartesian coordinates specified.
        /// </summary>
        /// <param name="real">The real value.</param>
        /// <param name="imaginary">The imaginary value.</param>
        /// <returns>
        /// A new instance of <see cref="MagPhsComplex"/>.
        /// </returns>
        public static MagPhsComplex FromCartesianCoordinates(float real, float imaginary)
        {
            // The components are widened to double for Complex, then magnitude and phase are
            // narrowed back to float. The phase comes from Complex.Phase, so it lies in [−π, π].
            Complex c = new Complex(real, imaginary);
            return new MagPhsComplex((float)c.Magnitude, (float)c.Phase);
        }
        /// <summary>
        /// Determines whether this instance of <see cref="MagPhsComplex"/> structure
        /// is equal to the specified instance.
        /// </summary>
        /// <param name="c1">The first instance.</param>
        /// <param name="c2">The second instance.</param>
        /// <returns>
        /// True if instances are equal, othewise false.
        /// </returns>
        public static bool operator ==(MagPhsComplex c1, MagPhsComplex c2)
        {
            return Equals(c1, c2);
        }
        /// <summary>
        /// Determines whether this instance of <see cref="MagPhsComplex"/> structure 
        /// is not equal to the specified instance.
        /// </summary>
        /// <param name="c1">The first instance.</param>
        /// <param name="c2">The second instance.</param>
        /// <returns>
        /// True if instances are not equal, othewise false.
        /// </returns>
        public static bool operator !=(MagPhsComplex c1, MagPhsComplex c2)
        {
            return !Equals(c1, c2);
        }
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// True if the current object is equal to the <paramref name="obj"/> parameter; 
        /// otherwise, false.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            return obj is MagPhsComplex && Equals(this, (MagPhsComplex)obj);
        }
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// True if the current object is equal to the <paramref name="obj"/> parameter; 
        /// otherwise, false.
        /// </returns>
        public bool Equals(MagPhsComplex obj)
        {
            return Equals(this, obj);
        }
        /// <summary>
        /// Determines whether this instance of <see cref="MagPhsComplex"/> structure 
        /// is equal to the specified instance.
        /// </summary>
        /// <param name="c1">The first instance.</param>
        /// <param name="c2">The second instance.</param>
        /// <returns>
        /// True if instances are equal, othewise false.
        /// </returns>
        public static bool Equals(MagPhsComplex c1, MagPhsComplex c2)
        {
            // Fields are compared exactly. The same point written as (1, 0) and (1, 2π) compares
            // unequal, and a value with a NaN field is never equal to itself.
            return c1.Magnitude == c2.Magnitude && c1.Phase == c2.Phase;
        }
        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="MagPhsComplex"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The XOR is symmetric, so (a, b) and (b, a) share a hash code.
            return Magnitude.GetHashCode() ^ Phase.GetHashCode();
        }
        /// <summary>
        /// Real component value.
        /// </summary>
        public float Real { get { return (float)(Magnitude * Math.Cos(Phase)); } }
        /// <summary>
        /// Imaginary component value.
        /// </summary>
        public float Imaginary { get { return (float)(Magnitude * Math.Sin(Phase)); } }
        /// <summary>
        /// Returns a complex number that is converted from <see cref="MagPhsComplex"/>.
        /// </summary>
        /// <param name="value">The <see cref="MagPhsComplex"/> to be converted.</param>
        /// <returns>
        /// A complex number that equals to <paramref name="value"/>.
        /// </returns>
        public static implicit operator Complex(MagPhsComplex value)
        {
            // Magnitude and phase pass to Complex as double, so this direction narrows nothing.
            return Complex.FromPolarCoordinates(value.Magnitude, value.Phase);
        }
        /// <summary>
        /// Returns a new <see cref="MagPhsComplex"/> that is converted from complex number.
        /// </summary>
        /// <param name="value">The complex number to be converted.</param>
        /// <returns>
        /// A new instance of <see cref="MagPhsComplex"/> that equals to <paramref name="value"/>.
        /// </returns>
        public static implicit operator MagPhsComplex(Complex value)
        {
            // Parts are narrowed to float before conversion, so a round trip through Complex may
            // not return the exact original value.
            return MagPhsComplex.FromCartesianCoordinates((float)value.Real, (float)value.Imaginary);
        }
        /// <summary>
        /// Multiplies a Magnitude-Phase complex number by another.
        /// </summary>
        /// <param name="left">The complex number to multiply.</param>
        /// <param name="right">The complex number to multiply.</param>
        public static MagPhsComplex operator *(MagPhsComplex left, MagPhsComplex right)
        {
            // The product is computed in polar form without wrapping. Phases 3 and 3 give 6, not 6
            // − 2π, so the product compares unequal to the same number built from cartesian parts.
            return new MagPhsComplex(left.Magnitude * right.Magnitude,
                                     left.Phase + right.Phase);

        }
        /// <summary>
        /// Returns the square root of a Magnitude-Phase complex number.
        /// </summary>
        /// <param name="value">The complex number.</param>
        /// <returns>
        /// The square root of <paramref name="value"/>.
        /// </returns>
        public static MagPhsComplex Sqrt(MagPhsComplex value)
        {
            // Halves the phase as stored, so the root depends on the phase range. For magnitude 1,
            // phase 2π gives the root −1, while the equal value at phase 0 gives 1. A negative
            // magnitude gives NaN. After + or −, the phase is within [−π, π], so the root's phase
            // lies in [−π/2, π/2].
            return new MagPhsComplex((float)Math.Sqrt(value.Magnitude), value.Phase / 2);
        }
        /// <summary>
        /// Subtracts one Magnitude-Phase complex number from another and returns the result.
        /// </summary>
        /// <param name="left">The complex number to the left of <paramref name="right"/>.</param>
        /// <param name="right">The complex number to the right of <paramref name="left"/>.</param>
        /// <returns>
        /// A new instance of <see cref="MagPhsComplex"/> that contains the result of <paramref name="left"/>
        /// minus <paramref name="right"/>.
        /// </returns>
        public static MagPhsComplex operator -(MagPhsComplex left, MagPhsComplex right)
        {
            // Subtraction has no polar shortcut, so it goes through Complex. The result gets a
            // phase in [−π, π] and is rounded to float.
            return (Complex)left - (Complex)right;
        }
        /// <summary>
        /// Adds two Magnitude-Phase complex numbers and returns the result.
        /// </summary>
        /// <param name="left">The first complex number to add.</param>
        /// <param name="right">The second complex number to add.</param>
        /// <returns>
        /// A new instance of <see cref="MagPhsComplex"/> that contains the result of <paramref name="left"/>
        /// plus <paramref name="right"/>.
        /// </returns>
        public static MagPhsComplex operator +(MagPhsComplex left, MagPhsComplex right)
        {
            // Uses the same round trip through Complex as subtraction.
            return (Complex)left + (Complex)right;
        }
        /// <summary>
        /// Divides a specialized complex number by another specialized complex number.
        /// </summary>
        /// <param name="left">The number to be divided.</param>
        /// <param name="right">The number to divide by.</param>
        /// <returns>
        /// A new instance of <see cref="MagPhsComplex"/> that contains the result of <paramref name="left"/>
        /// divided by <paramref name="right"/>.
        /// </returns>
        public static MagPhsComplex operator /(MagPhsComplex left, MagPhsComplex right)
        {
            // Goes through Complex like + and −, so the result's phase is normalized, unlike with
            // operator *.
            return (Complex)left / (Complex)right;
        }
    }
}
