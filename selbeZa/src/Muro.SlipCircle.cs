/*
 * Computes the safety factor eta[index] of one trial slip circle centred at (xc[index], yc[index])
 * by dividing the soil above it into 25 vertical strips. The radius reaches the farther of two end
 * points under the footing, spur or piles. The circle is sampled as a polygon and cut by the
 * uphill and downhill ground lines to find the entry point (hmx, hmy) and the exit point (hvx,
 * hvy). Each strip gets an area, a soil weight that depends on the wall zone and on the water
 * level Qfalda, a base angle, and c and phi from the fill or the foundation layer. Surcharge loads
 * and seismic coefficients are then added, and the strips are summed in one pass (MetodoStab 0) or
 * iteratively (MetodoStab 1). Results stay in shared fields: Strisce, R, hmx, hvx, SumNum, SumDen
 * and eta.
 */
using System;
using System.Xml.Serialization;

namespace selbeZa
{
    public partial class Muro
    {
        private void CalcolaCerchio(int index) {
			int a;
			double ua, ub, b, c, d = 0, e = 0, f = 0, g = 0, h, i, j, k, l, m = 0, n = 0, p = 0, q = 0, r = 0, s = 0, t = 0, u = 0, v = 0, w = 0, x = 0, z = 0, aa = 0, ab = 0, ac = 0, af = 0, ag = 0;
			retta retta1 = new retta(true);
			retta retta2 = new retta(true);
			retta retta3 = new retta(true);
			retta retta4 = new retta(true);
			retta retta5 = new retta(true);
			point3D punto;
			double distanza1, distanza2, x1, y1, x2, y2;

			// End points: the footing's two bottom corners, the spur bottom and the uphill corner,
			// or the two outer pile tips at depth LPali.
			if (!bPali) {
				if (FPosSper == 0) {
					x1 = Vertici[7, 0];
					y1 = Vertici[7, 1];
					x2 = Vertici[0, 0];
					y2 = Vertici[0, 1];
				} else {
					x1 = Vertici[0, 0] + Lfond;
					y1 = Vertici[0, 1] - FHsper;
					x2 = Vertici[0, 0];
					y2 = Vertici[0, 1];
				}
			} else {
				deltaXmPali = Lfond - (deltaXPali + (nFilePali - 1) * iPaliX + DiamPali);
				x1 = Vertici[0, 0] + Lfond - deltaXmPali;
				y1 = Vertici[0, 1] - LPali;
				x2 = Vertici[0, 0] + deltaXPali;
				y2 = Vertici[0, 1] - LPali;
			}

			h = xc[index];
			i = yc[index];

			distanza1 = Math.Sqrt(Math.Pow(Math.Abs(h - x1), 2) + Math.Pow(Math.Abs(i - y1), 2));
			distanza2 = Math.Sqrt(Math.Pow(Math.Abs(h - x2), 2) + Math.Pow(Math.Abs(i - y2), 2));

			// The radius is the larger distance, so the circle passes through the farther point
			// and encloses the nearer one. Example: distances 6 and 5 give R = 6 through (x1, y1).
			if (distanza1 >= distanza2) {
				R = distanza1;
				x2estr = x1;
				y2estr = y1;
			} else {
				R = distanza2;
				x2estr = x2;
				y2estr = y2;
			}
			// 100 chords of 3.6 degrees: 101 points, where the last one (360 degrees) repeats the
			// first.
			a = 100;
			j = 360.0 / a;

			for (int index2 = 1; index2 <= a + 1; index2++) {
				k = (index2 - 1) * j;
				b = h + R * Math.Cos(k * Math.PI / 180);
				c = i + R * Math.Sin(k * Math.PI / 180);
				xcerchio[index2 - 1] = b;
				ycerchio[index2 - 1] = c;
			}

			// retta4 is the uphill ground from vertex 4 at slope eps_terreno; retta5 is horizontal
			// ground running left from vertex 1.
			retta4.set(Vertici[4, 0], Vertici[4, 1], Vertici[4, 0] + 100, Vertici[4, 1] + 100 * Math.Tan(eps_terreno * Math.PI / 180));
			retta5.set(Vertici[1, 0], Vertici[1, 1], Vertici[1, 0] - 100, Vertici[1, 1]);

			// Each chord whose intersection is not null overwrites the entry or exit point, so the
			// last such chord wins; if none is found, the fields keep their earlier values.
			for (int index2 = 1; index2 <= 100; index2++) {
				retta1.set(xcerchio[index2 - 1], ycerchio[index2 - 1], xcerchio[index2], ycerchio[index2]);
				punto = retta1.interseca2(retta4);
				if (!object.Equals(punto, null)) {
					hmx = punto.x;
					hmy = punto.y;
				}
				punto = retta1.interseca2(retta5);
				if (!object.Equals(punto, null)) {
					hvx = punto.x;
					hvy = punto.y;
				}
			}

			// Strip width. Example: hmx = 10 and hvx = 0 give l = 0.4.
			l = (hmx - hvx) / 25.0;
			xcurva[0] = hmx;
			ycurva[0] = hmy;
			xcurva[25] = hvx;
			ycurva[25] = hvy;

			// The vertical at hmx - index2·l writes its circle point into slot index2 - 1, so a
			// hit by the first vertical replaces slot 0 and a hit by the 26th replaces slot 25.
			for (int index2 = 1; index2 <= 26; index2++) {
				retta3.set(hmx - index2 * l, hmy, hmx - index2 * l, hmy - 100);
				for (int index3 = 1; index3 <= 100; index3++) {
					retta1.set(xcerchio[index3 - 1], ycerchio[index3 - 1], xcerchio[index3], ycerchio[index3]);
					punto = retta1.interseca2(retta3);
					if (!object.Equals(punto, null)) {
						xcurva[index2 - 1] = punto.x;
						ycurva[index2 - 1] = punto.y;
					}
				}
			}

			// (m, n) and (r, s) are the right and left ground points of the strip, and (p, q) and
			// (t, u) its right and left points on the circle; the first and last strips are
			// triangles ending at the entry and exit points.
			for (int index2 = 1; index2 <= 25; index2++) {
				if (index2 == 1) {
					m = hmx;
					n = hmy;
					p = hmx;
					q = hmy;
					r = hmx - l;
					s = hmy - l * Math.Tan(eps_terreno * Math.PI / 180);
					t = xcurva[index2 - 1];
					u = ycurva[index2 - 1];
				} else if (index2 == 25) {
					m = hvx + l;
					n = hvy;
					p = xcurva[index2 - 2];
					q = ycurva[index2 - 2];
					r = hvx;
					s = hvy;
					t = hvx;
					u = hvy;
				} else {
					// The ground height at m depends on the zone: flat at vertex 4 between
					// vertices 3 and 4, sloping by eps_terreno beyond vertex 4, on the wall faces
					// between vertices 1 and 3, and at hvy left of vertex 1.
					m = hmx - (index2 - 1) * l;
					if (m >= Vertici[3, 0] && m <= Vertici[4, 0]) {
						n = Vertici[4, 1];
					} else if (m > Vertici[4, 0]) {
						n = Vertici[4, 1] + (m - Vertici[4, 0]) * Math.Tan(eps_terreno * Math.PI / 180);
					} else if (m < Vertici[3, 0] && m >= Vertici[2, 0]) {
						retta1.set(Vertici[2, 0], Vertici[2, 1], Vertici[3, 0], Vertici[3, 1]);
						retta2.set(m, 0, m, 100);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							d = punto.x;
							e = punto.y;
						}
						n = e;
					} else if (m < Vertici[2, 0] && m > Vertici[1, 0]) {
						retta1.set(Vertici[2, 0], Vertici[2, 1], Vertici[1, 0], Vertici[1, 1]);
						retta2.set(m, 0, m, 100);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							d = punto.x;
							e = punto.y;
						}
						n = e;
					} else if (m <= Vertici[1, 0]) {
						n = hvy;
					}

					p = xcurva[index2 - 2];
					q = ycurva[index2 - 2];
					r = hmx - index2 * l;
					if (r > Vertici[3, 0] && r <= Vertici[4, 0]) {
						s = Vertici[4, 1];
					} else if (r > Vertici[4, 0]) {
						s = Vertici[4, 1] + (r - Vertici[4, 0]) * Math.Tan(eps_terreno * Math.PI / 180);
					} else if (r < Vertici[3, 0] && r >= Vertici[2, 0]) {
						retta1.set(Vertici[3, 0], Vertici[3, 1], Vertici[2, 0], Vertici[2, 1]);
						retta2.set(r, 0, r, 100);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							d = punto.x;
							e = punto.y;
						}
						s = e;
					} else if (r < Vertici[2, 0] && r > Vertici[1, 0]) {
						retta1.set(Vertici[2, 0], Vertici[2, 1], Vertici[1, 0], Vertici[1, 1]);
						retta2.set(r, 0, r, 100);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							d = punto.x;
							e = punto.y;
						}
						s = e;
					} else if (r <= Vertici[1, 0]) {
						s = hvy;
					}

					t = xcurva[index2 - 1];
					u = ycurva[index2 - 1];
				}

				Striscia striscia = new Striscia( m, n, p, q, r, s, t, u);
				Strisce.Add(striscia);

				double ql = 0, qp = 0, qd = 0, qz = 0;

				// qp and ql are the higher base end and its x; qd and qz are the lower ones. If q
				// equals u, all four stay 0.
				if (q > u) {
					qp = q;
					ql = p;
					qd = u;
					qz = t;
				} else if (u > q) {
					qp = u;
					ql = t;
					qd = q;
					qz = p;
				}

				// First strip: triangle area. Below Qfalda the weight uses gammaR - 1; if the
				// water line crosses the strip, the part above it uses gammaR.
				if (index2 == 1) {
					v = Math.Abs(m - r) * Math.Abs(s - u) / 2;
					striscia.A = v;
					strato = Strati[0];
					if (FlagFalda && u < Qfalda && n <= Qfalda) {
						striscia.Wo = striscia.A * (strato._gammaR() - 1);
					} else if (FlagFalda && u < Qfalda && n > Qfalda) {
						retta1.set(m, n, t, u);
						retta2.set(0, Qfalda, 100, Qfalda);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							d = punto.x;
							e = punto.y;
						}
						w = (Math.Abs(m - t) + Math.Abs(t - d)) / 2 * Math.Abs(s - Qfalda);
						x = Math.Abs(t - d) * Math.Abs(Qfalda - u) / 2;
						striscia.Wo = w * strato._gammaR() + x * (strato._gammaR() - 1);
					} else striscia.Wo = striscia.A * strato._gammaR();
				} else if (index2 == 25) {
					v = Math.Abs(m - r) * Math.Abs(n - q) / 2;
					striscia.A = v;
					if (FlagFalda && q < Qfalda && n <= Qfalda) {
						striscia.Wo = striscia.A * (StratoFond._gammaR() - 1);					
					} else if (FlagFalda && q < Qfalda && n > Qfalda) {
						retta1.set(p, q, r, s);
						retta2.set(0, Qfalda, 100, Qfalda);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							d = punto.x;
							e = punto.y;
						}
						w = (Math.Abs(m - r) + Math.Abs(m - d)) / 2 * Math.Abs(s - Qfalda);
						x = Math.Abs(p - d) * Math.Abs(Qfalda - q) / 2;
						striscia.Wo = w * StratoFond._gammaR() + x * (StratoFond._gammaR() - 1);
					} else striscia.Wo = striscia.A * StratoFond._gammaR();
				} else {
					// Middle strips: cases are chosen by where the base ends t and p lie against
					// vertices 2 and 3, and by whether the base lies above or below the level of
					// vertex 7. Parts above that level use Strati[0] and parts below it use
					// StratoFond. Example trapezoid: side heights 3 and 2.6 with width 0.4 give (3
					// + 2.6)·0.4 / 2 = 1.12.
					if (t >= Vertici[3, 0] && qd >= Vertici[7, 1]) {
						v = (Math.Abs(n - q) + Math.Abs(s - u)) * Math.Abs(r - m) / 2;
						striscia.A = v;
						strato = Strati[0];
						if (FlagFalda && qd < Qfalda && n <= Qfalda) {
							striscia.Wo = striscia.A * (strato._gammaR() - 1);
						} else if (FlagFalda && qd < Qfalda && qp < Qfalda && n >= Qfalda) {
							w = (Math.Abs(n - Qfalda) + Math.Abs(s - Qfalda)) / 2 * Math.Abs(m - r);
							x = (Math.Abs(Qfalda - q) + Math.Abs(Qfalda - u)) / 2 * Math.Abs(m - r);
							striscia.Wo = w * strato._gammaR() + x * (strato._gammaR() - 1);
						} else if (FlagFalda && qd < Qfalda && qp >= Qfalda && n >= Qfalda) {
							v = (Math.Abs(n - q) + Math.Abs(s - u)) * Math.Abs(r - m) / 2;
							retta1.set(p, q, t, u);
							retta2.set(0, Qfalda, 100, Qfalda);
							punto = retta1.interseca2(retta2);
							if (!object.Equals(punto, null)) {
								d = punto.x;
								e = punto.y;
							}
							w = Math.Abs(qd - Qfalda) * Math.Abs(qz - d) / 2;
							striscia.Wo = (v - w) * strato._gammaR() + w * (strato._gammaR() - 1);
						} else striscia.Wo = striscia.A * strato._gammaR();
					} else if (t >= Vertici[3, 0] && qd < Vertici[7, 1] && qp >= Vertici[7, 1]) {
						v = (Math.Abs(n - q) + Math.Abs(s - u)) * Math.Abs(r - m) / 2;

						retta1.set(p, q, t, u);
						retta2.set(Vertici[7, 0], Vertici[7, 1], Vertici[7, 0] + 100, Vertici[7, 1]);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							f = punto.x;
							g = punto.y;
						}
						w = Math.Abs(qd - Vertici[7, 1]) * Math.Abs(qz - f) / 2;

						striscia.A = v;
						strato = Strati[0];
						if (FlagFalda && qd < Qfalda && n <= Qfalda) {
							striscia.Wo = (strato._gammaR() - 1) * (v - w) + (StratoFond._gammaR() - 1) * w; }
						else if (FlagFalda && qd < Qfalda && n >= Qfalda) {
							if (Qfalda > qp) {
								x = (Math.Abs(n - Qfalda) + Math.Abs(s - Qfalda)) / 2 * (m - r);
								striscia.Wo = strato._gammaR() * x + (strato._gammaR() - 1) * (v - w - x) + (StratoFond._gammaR() - 1) * w;
							} else if (Qfalda < qp && Qfalda > g) {
								retta2.set(0, Qfalda, 100, Qfalda);
								punto = retta1.interseca2(retta2);
								if (!object.Equals(punto, null)) {
									d = punto.x;
									e = punto.y;
								}
								x = (Math.Abs(qz - d) + Math.Abs(qz - f)) / 2 * (Qfalda - g);
								striscia.Wo = strato._gammaR() * x + (strato._gammaR() - 1) * (v - w - x) + (StratoFond._gammaR() - 1) * w;
							} else if (Qfalda < g) {
								retta2.set(0, Qfalda, 100, Qfalda);
								punto = retta1.interseca2(retta2);
								if (!object.Equals(punto, null)) {
									d = punto.x;
									e = punto.y;
								}
								x = (Math.Abs(qz - d) + Math.Abs(qz - f)) / 2 * (g - Qfalda);
								striscia.Wo = strato._gammaR() * (v - w) + StratoFond._gammaR() * x + (StratoFond._gammaR() - 1) * (w - x);
							}
						} else striscia.Wo = strato._gammaR() * (v - w) + StratoFond._gammaR() * w;
					} else if (t >= Vertici[3, 0] && qp < Vertici[7, 1]) {
						w = (Math.Abs(n - Vertici[7, 1]) + Math.Abs(s - Vertici[7, 1])) / 2 * Math.Abs(m - r);
						x = (Math.Abs(q - Vertici[7, 1]) + Math.Abs(u - Vertici[7, 1])) / 2 * Math.Abs(p - t);
						striscia.A = w + x;
						strato = Strati[0];
						if (FlagFalda && qd < Qfalda && n <= Qfalda) {
							striscia.Wo = (strato._gammaR() - 1) * w + (StratoFond._gammaR() - 1) * x;
						} else if (FlagFalda && qd < Qfalda && n > Qfalda) {
							if (Qfalda > qp && Qfalda >= Vertici[7, 1]) {
								z = (Math.Abs(n - Qfalda) + Math.Abs(s - Qfalda)) / 2 * (m - r);
								striscia.Wo = strato._gammaR() * z + (strato._gammaR() - 1) * (w - z) + (StratoFond._gammaR() - 1) * x;
							} else if (Qfalda > qp && Qfalda < Vertici[7, 1]) {
								z = Math.Abs(Vertici[7, 1] - Qfalda) *  (m - r);
								striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * z + (StratoFond._gammaR() - 1) * (x - z);
							} else if (Qfalda < qp) {
								retta1.set(p, q, t, u);
								retta2.set(0, Qfalda, 100, Qfalda);
								punto = retta1.interseca2(retta2);
								if (!object.Equals(punto, null)) {
									d = punto.x;
									e = punto.y;
								}
								z = Math.Abs(qz - d) * (Qfalda - qd) / 2;
								striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * (x - z) + (StratoFond._gammaR() - 1) * z;
							}
						} else striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * x;					
					} else if (Inclv > 0 && t >= Vertici[2, 0] && t <= Vertici[3, 0] && p > Vertici[3, 0]) {
						w = Math.Abs(n - s) * (Math.Abs(m - Vertici[3, 0]) + Math.Abs(m - r)) / 2;
						x = Math.Abs(s - Vertici[7, 1]) * Math.Abs(m - r);
						z = (Math.Abs(Vertici[7, 1] - q) + Math.Abs(Vertici[7, 1] - u)) / 2 * Math.Abs(p - t);
						striscia.A = w + x + z;
						strato = Strati[0];
						if (FlagFalda && qd < Qfalda && n <= Qfalda) {
							striscia.Wo = (strato._gammaR() - 1) * (w + x) + (StratoFond._gammaR() - 1) * z;
						} else if (FlagFalda && qd < Qfalda && n > Qfalda) {
							if (Qfalda > qp && Qfalda >= Vertici[7, 1]) {
								if (Qfalda > s) {
									retta1.set(m, Qfalda, m - 100, Qfalda);
									retta2.set(Vertici[2, 0], Vertici[2, 1], Vertici[3, 0], Vertici[3, 1]);
									punto = retta2.interseca2(retta1);
									if (!object.Equals(punto, null)) {
										d = punto.x;
										e = punto.y;
									}
									aa = Math.Abs(n - Qfalda) * (Math.Abs(m - Vertici[3, 0]) + Math.Abs(m - d)) / 2;
									striscia.Wo = strato._gammaR() * aa + (strato._gammaR() - 1) * (w + x - aa) + (StratoFond._gammaR() - 1) * z;
								} else {
									aa = Math.Abs(s - Qfalda) * Math.Abs(m - r);
									striscia.Wo = strato._gammaR() * (w + aa) + (strato._gammaR() - 1) * (x - aa) + (StratoFond._gammaR() - 1) * z;
								}
							}
							if (Qfalda > qp && Qfalda < Vertici[7, 1]) {
								aa = Math.Abs(Vertici[7, 1] - Qfalda) * Math.Abs(m - r);
								striscia.Wo = strato._gammaR() * (w + x) + StratoFond._gammaR() * aa + (StratoFond._gammaR() - 1) * (z - aa);
							} else if (Qfalda < qp) {
								retta1.set(p, q, t, u);
								retta2.set(0, Qfalda, 100, Qfalda);
								punto = retta1.interseca2(retta2);
								if (!object.Equals(punto, null)) {
									d = punto.x;
									e = punto.y;
								}
								aa = Math.Abs(qz - d) * (Qfalda - qd) / 2;
								striscia.Wo = strato._gammaR() * (w + x) + StratoFond._gammaR() * (z - aa) + (StratoFond._gammaR() - 1) * aa;
							}
						} else striscia.Wo = strato._gammaR() * (w + x) + StratoFond._gammaR() * z;
					} else if (Inclv > 0 && t >= Vertici[2, 0] && t <= Vertici[3, 0] && p >= Vertici[2, 0] && p <= Vertici[3, 0]) {
						w = (Math.Abs(n - Vertici[7, 1]) + Math.Abs(s - Vertici[7, 1])) / 2 * Math.Abs(m - r);
						x = (Math.Abs(q - Vertici[7, 1]) + Math.Abs(u - Vertici[7, 1])) / 2 * Math.Abs(p - t);
						striscia.A = w + x;
						strato = Strati[0];
						if (FlagFalda && qd < Qfalda && n <= Qfalda) {
							striscia.Wo = (strato._gammaR() - 1) * w + (StratoFond._gammaR() - 1) * x;
						} else if (FlagFalda && qd < Qfalda && n > Qfalda) {
							if (Qfalda > Vertici[7, 1]) {
								z = (Math.Abs(n - Qfalda) + Math.Abs(s - Qfalda)) / 2 * (m - r);
								striscia.Wo = strato._gammaR() * z + (strato._gammaR() - 1) * (w - z) + (StratoFond._gammaR() - 1) * x;
							} else if (Qfalda <= Vertici[7, 1]) {
								if (Qfalda > qp) {
									z = Math.Abs(Vertici[7, 1] - Qfalda) * (m - r);
									striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * z + (StratoFond._gammaR() - 1) * (x - z);
								} else if (Qfalda < qp) {
									retta1.set(p, q, t, u);
									retta2.set(0, Qfalda, 100, Qfalda);
									punto = retta1.interseca2(retta2);
									if (!object.Equals(punto, null)) {
										d = punto.x;
										e = punto.y;
									}
									z = Math.Abs(qz - d) * (Qfalda - qd) / 2;
									striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * (x - z) + (StratoFond._gammaR() - 1) * z;
								}
							}
						} else striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * x;
					} else if (Inclv > 0 && t < Vertici[2, 0] && p > Vertici[2, 0] && p <= Vertici[3, 0]) {
						w = (Math.Abs(n - Vertici[7, 1]) + Math.Abs(Vertici[2, 1] - Vertici[7, 1])) / 2 * Math.Abs(Vertici[2, 0] - m);
						x = (Math.Abs(s - Vertici[7, 1]) + Math.Abs(Vertici[2, 1] - Vertici[7, 1])) / 2 * Math.Abs(r - Vertici[2, 0]);
						z = (Math.Abs(u - Vertici[7, 1]) + Math.Abs(q - Vertici[7, 1])) / 2 * Math.Abs(p - t);
						striscia.A = w + x + z;
						strato = Strati[0];
						if (FlagFalda && qd < Qfalda && n <= Qfalda) {
							striscia.Wo = (strato._gammaR() - 1) * w + (StratoFond._gammaR() - 1) * (x + z);
						} else if (FlagFalda && qd < Qfalda && n > Qfalda) {
							if (Qfalda > Vertici[7, 1]) {
								aa = (Math.Abs(n - Qfalda) + Math.Abs(s - Qfalda)) / 2 * (m - r);
								striscia.Wo = (strato._gammaR() - 1) * (w - aa) + strato._gammaR() * aa + (StratoFond._gammaR() - 1) * (x + z);
							} else if (Qfalda <= Vertici[7, 1]) {
								if (Qfalda > qp) {
									aa = Math.Abs(Vertici[7, 1] - Qfalda) * (m - r);
									striscia.Wo = strato._gammaR() * w + (StratoFond._gammaR() - 1) * (x + z - aa) + StratoFond._gammaR() * aa;
								} else if (Qfalda < qp) {
									retta1.set(p, q, t, u);
									retta2.set(0, Qfalda, 100, Qfalda);
									punto = retta1.interseca2(retta2);
									if (!object.Equals(punto, null)) {
										d = punto.x;
										e = punto.y;
									}
									aa = Math.Abs(qz - d) * (Qfalda - qd) / 2;
									striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * (x + z - aa) + (StratoFond._gammaR() - 1) * aa;
								}
							}
						} else striscia.Wo = strato._gammaR() * w + StratoFond._gammaR() * (x + z);
					} else if (t < Vertici[2, 0] && p > Vertici[3, 0]) {
						w = (Math.Abs(n - Vertici[7, 1]) + Math.Abs(Vertici[3, 1] - Vertici[7, 1])) / 2 * Math.Abs(Vertici[3, 0] - m);
						x = Math.Abs(Vertici[3, 1] - Vertici[7, 1]) * Math.Abs(Vertici[3, 0] - Vertici[2, 0]) / 2;
						z = Math.Abs(s - Vertici[7, 1]) * Math.Abs(r - Vertici[2, 0]);
						af = (Math.Abs(Vertici[7, 1] - u) + Math.Abs(Vertici[7, 1] - q)) / 2 * Math.Abs(t - p);
						striscia.A = w + x + z + af;
						strato = Strati[0];
						if (FlagFalda && qd < Qfalda && n <= Qfalda) {
							striscia.Wo = (strato._gammaR() - 1) * (w + x) + (StratoFond._gammaR() - 1) * (z + af);
						} else if (FlagFalda && qd < Qfalda && n > Qfalda) {
							if (Qfalda > Vertici[7, 1]) {
								aa = (Math.Abs(n - Qfalda) + Math.Abs(Vertici[3, 1] - Qfalda)) / 2 * (m - Vertici[3, 0]);
								retta1.set(Vertici[2, 0], Vertici[2, 1], Vertici[3, 0], Vertici[3, 1]);
								retta2.set(Vertici[3, 0], Vertici[2, 1], Vertici[3, 0], Qfalda);
								punto = retta1.interseca2(retta2);
								if (!object.Equals(punto, null)) {
									d = punto.x;
									e = punto.y;
									ab = Math.Abs(Vertici[3, 1] - Qfalda) * (Vertici[3, 0] - d) / 2;
									ac = (Math.Abs(Vertici[2, 1] - Qfalda) + Math.Abs(s - Qfalda)) / 2 * (Vertici[2, 0] - r);
								}
								striscia.Wo = (strato._gammaR() - 1) * (w + x - aa - ab) + strato._gammaR() * (aa + ab) + StratoFond._gammaR() * ac + (StratoFond._gammaR() - 1) * (z + af - ac);
							} else if (Qfalda <= Vertici[7, 1]) {
								if (Qfalda > qp) {
									aa = (Math.Abs(s - Qfalda) + Math.Abs(Vertici[2, 1] - Qfalda)) / 2 * (r - Vertici[2, 0]);
									ag = Math.Abs(Vertici[2, 1] - Qfalda) * (r - t);
									striscia.Wo = strato._gammaR() * (w + x) + (StratoFond._gammaR() - 1) * (z + af - (aa + ag)) + StratoFond._gammaR() * (aa + ag);
								} else if (Qfalda < qp) {
									retta1.set(p, q, t, u);
									retta2.set(0, Qfalda, 100, Qfalda);
									punto = retta1.interseca2(retta2);
									if (!object.Equals(punto, null)) {
										d = punto.x;
										e = punto.y;
									}
									aa = Math.Abs(qz - d) * (Qfalda - qd) / 2;
									striscia.Wo = strato._gammaR() * (w + x) + StratoFond._gammaR() * (z + af - aa) + (StratoFond._gammaR() - 1) * aa;
								}
							}
						} else striscia.Wo = strato._gammaR() * (w + x) + StratoFond._gammaR() * (z + af);
					} else if (p <= Vertici[2, 0]) {
						v = (Math.Abs(n - q) + Math.Abs(s - u)) * Math.Abs(r - m) / 2;
						striscia.A = v;
						if (FlagFalda &&  qd < Qfalda && n <= Qfalda) {
							striscia.Wo = striscia.A * (StratoFond._gammaR() - 1);
						} else if (FlagFalda && q < Qfalda && n > Qfalda) {
							w = (Math.Abs(n - Qfalda) + Math.Abs(s - Qfalda)) / 2 * Math.Abs(m - r);
							x = (Math.Abs(Qfalda - q) + Math.Abs(Qfalda - u)) / 2 * Math.Abs(m - r);
							striscia.Wo = w * StratoFond._gammaR() + x * (StratoFond._gammaR() - 1);
						} else striscia.Wo = striscia.A * StratoFond._gammaR();
					}
				}

				// Base angle in degrees from the base chord; the first strip uses its sloping side
				// (m, n) to (t, u); a nearly vertical chord (x difference at most 0.0001) gives 0.
				if (index2 == 1) {
					if (Math.Abs(m - t) > 0.0001)
						striscia.alpha = Math.Atan2(n - u, m - t) * 180 / Math.PI;
					else
						striscia.alpha = 0;
				} else if (index2 == 25) {
					if (Math.Abs(p - t) > 0.0001)
						striscia.alpha = Math.Atan2(q - u, p - t) * 180 / Math.PI;
					else
						striscia.alpha = 0;
				} else {
					if (Math.Abs(p - t) > 0.0001)
						striscia.alpha = Math.Atan2(q - u, p - t) * 180 / Math.PI;
					else
						striscia.alpha = 0;
				}

				// Base fully right of vertex 7 and above its level: fill layer; fully at or left
				// of vertex 7, or below its level: foundation layer; otherwise c and phi are
				// weighted by base length on each side. Example: ls = 0.3, lsf = 0.1, c = 10 and
				// 20 give (3 + 2) / 0.4 = 12.5.
				if (t > Vertici[7, 0] && qp >= Vertici[7, 1] && qd >= Vertici[7, 1]) {
					strato = Strati[0];
					striscia.c = strato._cR();
					striscia.phi = strato._fiR();
				} else if (p <= Vertici[7, 0] || (t > Vertici[7, 0] && qp < Vertici[7, 1] && qd < Vertici[7, 1])) {
					striscia.c = StratoFond._cR();
					striscia.phi = StratoFond._fiR();
				} else {
					retta1.set(p, q, t, u);
					retta2.set(Vertici[7, 0], Vertici[7, 1], Vertici[7, 0] + 100, Vertici[7, 1]);
					punto = retta1.interseca2(retta2);
					if (!object.Equals(punto, null)) {
						d = punto.x;
						e = punto.y;
					}
					double ls = Math.Abs(p - d);
					double lsf = Math.Abs(d - t);
					strato = Strati[0];
					striscia.c = (strato._cR() * ls + StratoFond._cR() * lsf) / (ls + lsf);
					striscia.phi = (strato._fiR() * ls + StratoFond._fiR() * lsf) / (ls + lsf);
				}
			}

			// count becomes the last strip whose x2 is right of vertex 4 and whose x4 is left of
			// it; if no strip meets that, count stays 0 and no surcharge is added.
			int count = 0;
			for (int index2 = 1; index2 <= 25; index2++) {
				Striscia striscia = Strisce[index2 - 1];
				if (striscia.x2 > Vertici[4, 0] && striscia.x4 < Vertici[4, 0]) {
					count = index2;
				}
			}

			for (int index2 = 1; index2 <= Carichi.Count; index2++) {
				Carico carico = Carichi[index2 - 1];
				// A uniform load adds q·l to each strip before count and q·(x2 - vertex 4 x) to
				// strip count; any other load shape adds q to every strip from 1 to count.
				if (carico.forma == TipoFormaCarico.uniforme) {
					for (int index3 = 1; index3 <= count; index3++) {
						Striscia striscia = Strisce[index3 - 1];
						if (index3 < count) {
							striscia.Wp += carico.q * l;
						} else {
							ua = striscia.x2 - Vertici[4, 0];
							striscia.Wp += carico.q * ua;
						}
					}
				} else {
					for (int index3 = 1; index3 <= count; index3++) {
						Striscia striscia = Strisce[index3 - 1];
						striscia.Wp += carico.q;
					}
				}
			}

			x1 = 0;
			y1 = 0;
			x2 = 0;
			y2 = 0;
			d = e = 0;
			SumNum = 0;
			SumDen = 0;

			// Seismic coefficients: e is horizontal and d vertical. With NormaSisma 0, Fs = 9
			// gives e = 0.07 and d = 0; with NormaSisma 1, Kh and Kv are used; otherwise both stay
			// 0.
			if (NormaSisma == 0 && Fs > 0) {
				ub = (Fs - 2) / 100;
				d = 0;
				e = ub;
			} else if (NormaSisma == 1 && Kh > 0) {
				e = Kh;
				d = Kv;
			}

			// One-pass sum. ls is the strip height on the vertical through its middle. The
			// resisting term is c·l / cos α + W(1 + d)·cos α·tan φ; the driving term adds the
			// seismic moment through e and ls / (2R). Math.Tan receives striscia.phi as it is,
			// while alpha is converted from degrees.
			if (MetodoStab == 0) {
				double gn, ls;
				for (int index2 = 1; index2 <= Strisce.Count; index2++) {
					Striscia striscia = Strisce[index2 - 1];
					striscia.W = striscia.Wp + striscia.Wo;
					retta1.set(striscia.x1, striscia.y1, striscia.x3, striscia.y3);
					retta2.set(striscia.x1 - l / 2, 0, striscia.x1 - l / 2, 100);
					y1 = x1 = y2 = x2 = 0;
					punto = retta1.interseca2(retta2);
					if (!object.Equals(punto, null)) {
						x1 = punto.x;
						y1 = punto.y;
					}
					retta1.set(striscia.x2, striscia.y2, striscia.x4, striscia.y4);
					punto = retta1.interseca2(retta2);
					if (!object.Equals(punto, null)) {
						x2 = punto.x;
						y2 = punto.y;
					}
					ls = y1 - y2;
					striscia.Num = striscia.c * l / Math.Cos(striscia.alpha * Math.PI / 180) + striscia.W * (1 + d) * Math.Cos(striscia.alpha * Math.PI / 180) * Math.Tan(striscia.phi);
					SumNum += striscia.Num;
					striscia.Den = striscia.W * (1 + d) * Math.Sin(striscia.alpha * Math.PI / 180) + striscia.W * e * (Math.Cos(striscia.alpha * Math.PI / 180) - ls / 2 / R);
					SumDen += striscia.Den;
				}
				// The resisting sum is divided by the combination's StabPendioMuro factor.
				// Example: 120 / 1.1 / 80 = 1.36. A zero SumDen gives infinity or NaN, not an
				// exception.
				gn = combMuro.condizioni.get("StabPendioMuro", 1);
				SumNum /= gn;
				eta[index] = SumNum / SumDen;
			} else if (MetodoStab == 1) {
				// Starts from eta0 = 1 with etag = 1000 so the loop runs at least once; each pass
				// uses the previous estimate in tg, and the loop stops when the relative change is
				// at most 1e-4.
				double tg, ls, eps = 0.0001, etag = 1000, eta0 = 1;
				while (Math.Abs((etag - eta0) / eta0) > eps) {
					etag = eta0;
					SumNum = 0;
					SumDen = 0;
					for (int index2 = 1; index2 <= Strisce.Count; index2++) {
						Striscia striscia = Strisce[index2 - 1];
						striscia.W = striscia.Wp + striscia.Wo;
						retta1.set(striscia.x1, striscia.y1, striscia.x3, striscia.y3);
						retta2.set(striscia.x1 - l / 2, 0, striscia.x1 - l / 2, 100);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							x1 = punto.x;
							y1 = punto.y;
						}
						retta1.set(striscia.x2, striscia.y2, striscia.x4, striscia.y4);
						punto = retta1.interseca2(retta2);
						if (!object.Equals(punto, null)) {
							x2 = punto.x;
							y2 = punto.y;
						}
						ls = y1 - y2;
						tg = (1 + Math.Tan(striscia.phi) * Math.Tan(striscia.alpha * Math.PI / 180) / etag) * Math.Cos(striscia.alpha * Math.PI / 180);
						striscia.Num = (striscia.c * l + striscia.W * (1 + d) * Math.Tan(striscia.phi)) / tg;
						SumNum += striscia.Num;
						striscia.Den = striscia.W * (1 + d) * Math.Sin(striscia.alpha * Math.PI / 180) + striscia.W * e * (Math.Cos(striscia.alpha * Math.PI / 180) - ls / 2 / R);
						SumDen += striscia.Den;
					}
					eta0 = SumNum / SumDen;
				}
				// This method does not divide by the StabPendioMuro factor; any MetodoStab other
				// than 0 or 1 leaves eta[index] unchanged.
				eta[index] = eta0;
			}
		}
	}
}
