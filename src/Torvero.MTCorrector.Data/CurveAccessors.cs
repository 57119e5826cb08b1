/*
 * Lists the ways to reach one real-valued curve inside a DataCurve: a tensor part, then a complex
 * component of it, then a real part. Fixed catalogs of every combination are built once in a
 * nested static class. The extension methods instead walk a given curve level by level. They yield
 * only the pieces that are non-null or flagged present, so each deeper level is queried only on a
 * curve the level above returned.
 */
namespace Torvero.MTCorrector.Data {

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Collections.ObjectModel;



	public static class CurveAccessors {

		/// <summary>
		/// The explicit static constructor runs on first access to any of these fields, so the
		/// catalogs are built the first time one of the outer properties is read.
		/// </summary>
		static class AllAccessors {
			public static readonly ReadOnlyCollection<TensorCurveAccessor> AllTensor;
			public static readonly ReadOnlyCollection<CurveAccesseur> AllComplex;
			public static readonly ReadOnlyCollection<CurveAccessor> AllReal;

			static AllAccessors() {
				AllTensor = TensorAccessors().ToList().AsReadOnly();
				AllComplex = Get18Accessors().ToList().AsReadOnly();
				// Each of the 18 tensor/complex pairs is crossed with the four real parts, giving
				// 72 accessors, ordered by pair and then Re, Im, Mag, Phs.
				AllReal = AllComplex
					.SelectMany(x => RealAccessors().Select(realAccessor => new CurveAccessor(x.TensorAccessor, x.ComplexAccessor, realAccessor)))
					.ToList().AsReadOnly();

			}

			/// <summary>
			/// Z, M and T each give XX, XY, YX, YY plus Eff (5 each, 15 total), and W gives ZX, ZY
			/// plus Eff (3), so 15 + 3 = 18 pairs.
			/// </summary>
			static IEnumerable<CurveAccesseur> Get18Accessors() {
				foreach (var tensorAccessor in TensorAccessors()) {
					// W is the only tensor paired with the two-component set; every other tensor
					// gets the four-component set.
					foreach (var complexAccessor in tensorAccessor == TensorCurveAccessor.W ? ComplexAccessors2() : ComplexAccessors4()) {
						yield return new CurveAccesseur(tensorAccessor, complexAccessor);
					}
					yield return new CurveAccesseur(tensorAccessor, ComplexCurveAccessor.Eff);
				}
			}

			static IEnumerable<TensorCurveAccessor> TensorAccessors() {
				yield return TensorCurveAccessor.Z;
				yield return TensorCurveAccessor.W;
				yield return TensorCurveAccessor.M;
				yield return TensorCurveAccessor.T;
			}

			static IEnumerable<ComplexCurveAccessor> ComplexAccessors4() {
				yield return ComplexCurveAccessor.XX;
				yield return ComplexCurveAccessor.XY;
				yield return ComplexCurveAccessor.YX;
				yield return ComplexCurveAccessor.YY;
			}

			static IEnumerable<ComplexCurveAccessor> ComplexAccessors2() {
				yield return ComplexCurveAccessor.ZX;
				yield return ComplexCurveAccessor.ZY;
			}


			static IEnumerable<RealCurveAccessor> RealAccessors() {
				yield return RealCurveAccessor.Re;
				yield return RealCurveAccessor.Im;
				yield return RealCurveAccessor.Mag;
				yield return RealCurveAccessor.Phs;
			}
		}

		public static ReadOnlyCollection<TensorCurveAccessor> AllTensor {
			get { return AllAccessors.AllTensor; }
		}

		public static ReadOnlyCollection<CurveAccesseur> AllComplex {
			get { return AllAccessors.AllComplex; }
		}

		public static ReadOnlyCollection<CurveAccessor> All {
			get { return AllAccessors.AllReal; }
		}


		/// <summary>
		/// Each level's accessor extracts the sub-curve that the next level's availability check
		/// runs on, so a missing tensor or component prunes its whole branch.
		/// </summary>
		public static IEnumerable<CurveAccessor> GetAvailableAccessors(this DataCurve curve) {
			foreach(var tensorAccessor in GetAvailableTensorAccessors(curve)){
				var tensorCurve = tensorAccessor.Get(curve);
				foreach(var complexAccessor in GetAvailableComplexAccessors(tensorCurve)) {
					foreach(var realAccessor in GetAvailableRealAccessors(complexAccessor.Get(tensorCurve))) {
						yield return new CurveAccessor(tensorAccessor, complexAccessor, realAccessor);
					}
				}
			}
		}

		/// <summary>
		/// Same walk as GetAvailableAccessors but stops at the complex level, so the real-part
		/// flags are never consulted.
		/// </summary>
		public static IEnumerable<CurveAccesseur> GetAvailableAccesseurs(this DataCurve curve) {
			foreach(var tensorAccessor in GetAvailableTensorAccessors(curve)) {
				var tensorCurve = tensorAccessor.Get(curve);
				foreach (var complexAccessor in GetAvailableComplexAccessors(tensorCurve)) {
					yield return new CurveAccesseur(tensorAccessor, complexAccessor);
				}
			}
		}

		public static IEnumerable<TensorCurveAccessor> GetAvailableTensorAccessors(this DataCurve curve) {
			// Since this is an iterator, a null curve throws only when enumeration starts, not at
			// the call.
			if (curve == null) {
				throw new ArgumentNullException("curve");
			}
			// Yields in the same Z, W, M, T order as the fixed catalog.
			if (curve.Z != null) {
				yield return TensorCurveAccessor.Z;
			}
			if (curve.W != null) {
				yield return TensorCurveAccessor.W;
			}
			if (curve.M != null) {
				yield return TensorCurveAccessor.M;
			}
			if (curve.T != null) {
				yield return TensorCurveAccessor.T;
			}
		}

		public static IEnumerable<ComplexCurveAccessor> GetAvailableComplexAccessors(this TensorCurve curve) {
			if (curve == null) {
				throw new ArgumentNullException("curve");
			}
			// Quad is tried before dual. A TensorCurve of any other type throws
			// InvalidOperationException during enumeration.
			var quad = curve as QuadroTensorCurve;
			if(quad != null) {
				if (quad.XX != null) {
					yield return ComplexCurveAccessor.XX;
				}
				if (quad.XY != null) {
					yield return ComplexCurveAccessor.XY;
				}
				if (quad.YX != null) {
					yield return ComplexCurveAccessor.YX;
				}
				if (quad.YY != null) {
					yield return ComplexCurveAccessor.YY;
				}
				if (quad.EffectiveCurve != null) {
					yield return ComplexCurveAccessor.Eff;
				}
			} else {
				var dual = curve as DualTensorCurve;
				if (dual != null) {
					if (dual.ZX != null) {
						yield return ComplexCurveAccessor.ZX;
					}
					if (dual.ZY != null) {
						yield return ComplexCurveAccessor.ZY;
					}
					if (dual.EffectiveCurve != null) {
						yield return ComplexCurveAccessor.Eff;
					}
				} else {
					throw new InvalidOperationException();
				}
			}
		}

		public static IEnumerable<RealCurveAccessor> GetAvailableRealAccessors(this ComplexCurve curve) {
			if (curve == null) {
				throw new ArgumentNullException("curve");
			}
			// Presence here comes from the Has flags rather than null checks, unlike the tensor
			// and complex levels.
			if (curve.HasReCurve) {
				yield return RealCurveAccessor.Re;
			}
			if (curve.HasImCurve) {
				yield return RealCurveAccessor.Im;
			}
			if (curve.HasMagCurve) {
				yield return RealCurveAccessor.Mag;
			}
			if (curve.HasPhsCurve) {
				yield return RealCurveAccessor.Phs;
			}
		}
	}
}
