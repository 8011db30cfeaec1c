/*
 * Defines plain data records for steel sections: the base class SteelShape declares every property
 * as a virtual auto-property, and each subclass overrides the members its shape uses and fills
 * them from a single positional constructor. A caller passes a name and a fixed sequence of
 * doubles, the constructor copies each one into the property of the same name, and readers then
 * see the values through the concrete type or through a SteelShape reference. No property is
 * computed, checked or derived from another, and every value is stored exactly as passed. Several
 * types share one constructor layout (WTShape, STShape and MTShape; SShape, MShape and HPShape;
 * MCChannel and CChannel), while others order the same names differently. Argument order is
 * therefore the contract a maintainer must keep, and the compiler only catches a mistake when the
 * argument counts differ.
 */
namespace CORE.Grasshopper.Toolbox
{
    /// <summary>
    /// Base record for every steel section type. It holds the union of all section properties as
    /// virtual auto-properties. Each subclass overrides and fills only the properties that belong
    /// to its shape. Any property a subclass does not override is never set by its constructor, so
    /// it reads 0 (or null for a string). Code that reads a SteelShape generically must treat 0 as
    /// "not given for this shape" and not as a real measurement.
    /// </summary>
    public class SteelShape
    {
        /// <summary>
        /// Every subclass constructor copies its name argument here unchanged, so a null or
        /// duplicate name is stored as is. Nothing in these types enforces uniqueness or looks a
        /// record up by name.
        /// </summary>
        public virtual string NAME { get; set; }
        /// <summary>
        /// MN is never assigned for SShape, MShape and HPShape, which otherwise match WShape member
        /// for member. MN therefore cannot tell those types apart from a WShape that was given an
        /// mn of 0.
        /// </summary>
        public virtual double MN { get; set; }
        /// <summary>
        /// Each subclass redeclares the members it uses as its own auto-properties. A read or write
        /// through a SteelShape reference dispatches to that override, so the base storage of an
        /// overridden member is never used. Only the members a subclass leaves alone fall back to
        /// this class's storage.
        /// </summary>
        public virtual double W { get; set; }
        /// <summary>
        /// NAME, W, A, IX, SX, RX, ZX and RY are the only members that all fourteen subclass
        /// constructors set. Generic code that must handle any shape without checking its type can
        /// rely on these alone.
        /// </summary>
        public virtual double A { get; set; }
        /// <summary>
        /// Pipe, HSSPipe and HSSTube leave D at 0. The round types carry their size in OD and the
        /// tube carries it in HT and B, so a reader looking for this value must choose the member
        /// by type.
        /// </summary>
        public virtual double D { get; set; }
        /// <summary>
        /// BF, TW and TF are set by WShape, SShape, MShape, HPShape, the three tee types and the
        /// two channel types. Angle and LLShape use B and T instead, and the pipe and tube types
        /// set none of them.
        /// </summary>
        public virtual double BF { get; set; }
        public virtual double TW { get; set; }
        public virtual double TF { get; set; }
        /// <summary>
        /// KDES and KDET are set by the same nine types as BF, plus Angle. They stay 0 for LLShape,
        /// Pipe, HSSPipe and HSSTube.
        /// </summary>
        public virtual double KDES { get; set; }
        public virtual double KDET { get; set; }
        /// <summary>
        /// K1, BF_2TF, WNO, SW, QF and QW form a block that only WShape, SShape, MShape and HPShape
        /// set. Every tee and channel leaves them 0, even though those types share BF, TW and TF.
        /// </summary>
        public virtual double K1 { get; set; }
        /// <summary>
        /// H_TW is set by WShape, SShape, MShape, HPShape and the three tee types. Neither channel
        /// type sets it; the channel constructors put x, e0 and xp in the slots where the tees take
        /// y, yp and h_tw.
        /// </summary>
        public virtual double H_TW { get; set; }
        public virtual double BF_2TF { get; set; }
        public virtual double IX { get; set; }
        public virtual double SX { get; set; }
        public virtual double RX { get; set; }
        /// <summary>
        /// Only LLShape leaves IY, SY and ZY unset. Every setter is public, so assigning IY on an
        /// LLShape after construction stores the value in this base property and it reads back. The
        /// rule that 0 means not given holds only for records nobody has written to since
        /// construction.
        /// </summary>
        public virtual double IY { get; set; }
        public virtual double SY { get; set; }
        public virtual double RY { get; set; }
        public virtual double ZX { get; set; }
        public virtual double ZY { get; set; }
        /// <summary>
        /// Every subclass sets J except LLShape.
        /// </summary>
        public virtual double J { get; set; }
        /// <summary>
        /// Pipe, HSSPipe and LLShape leave CW at 0. All other subclasses set it, HSSTube included.
        /// </summary>
        public virtual double CW { get; set; }
        public virtual double WNO { get; set; }
        public virtual double SW { get; set; }
        public virtual double QF { get; set; }
        public virtual double QW { get; set; }
        /// <summary>
        /// Y and YP are set by the three tee types, LLShape and Angle. X and XP are set only by the
        /// two channel types and Angle, and E0 only by the channels.
        /// </summary>
        public virtual double Y { get; set; }
        public virtual double YP { get; set; }
        /// <summary>
        /// RO and H are always set together, by the tees, the channels, LLShape and Angle. Neither
        /// pipe type, HSSTube, WShape, SShape, MShape nor HPShape sets them.
        /// </summary>
        public virtual double RO { get; set; }
        public virtual double H { get; set; }
        /// <summary>
        /// QS goes with Y and YP: the tees, LLShape and Angle set it, and the channels do not.
        /// </summary>
        public virtual double QS { get; set; }
        /// <summary>
        /// Pipe and HSSPipe set OD and D_T, and only Pipe sets ID. Those two types and HSSTube
        /// share TNOM and TDES.
        /// </summary>
        public virtual double OD { get; set; }
        public virtual double ID { get; set; }
        public virtual double TNOM { get; set; }
        public virtual double TDES { get; set; }
        public virtual double D_T { get; set; }
        public virtual double X { get; set; }
        public virtual double E0 { get; set; }
        public virtual double XP { get; set; }
        /// <summary>
        /// B is set by LLShape, HSSTube and Angle, and T only by LLShape and Angle. On HSSTube the
        /// wall is given by TNOM and TDES, not by T.
        /// </summary>
        public virtual double B { get; set; }
        public virtual double T { get; set; }
        /// <summary>
        /// Only HSSPipe and HSSTube set C.
        /// </summary>
        public virtual double C { get; set; }
        /// <summary>
        /// HT, B_T and H_T belong to HSSTube alone, and RZ and TAN_ALPHA to Angle alone.
        /// </summary>
        public virtual double HT { get; set; }
        public virtual double B_T { get; set; }
        public virtual double H_T { get; set; }
        public virtual double RZ { get; set; }
        public virtual double TAN_ALPHA { get; set; }

    }
    /// <summary>
    /// This is the only shape that takes and stores MN. Every other subclass leaves MN at 0.
    /// </summary>
    public class WShape : SteelShape
    {
        public override string NAME { get; set; }
        /// <summary>
        /// WShape has the same 25 double members as SShape, MShape and HPShape, plus MN. For
        /// generic readers to see a member added to one of these four, the others need the same
        /// override and assignment.
        /// </summary>
        public override double MN { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double K1 { get; set; }
        public override double H_TW { get; set; }
        public override double BF_2TF { get; set; }
        public override double IX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double ZX { get; set; }
        public override double ZY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double WNO { get; set; }
        public override double SW { get; set; }
        public override double QF { get; set; }
        public override double QW { get; set; }
        /// <summary>
        /// All arguments after name are positional doubles, so passing them in the wrong order
        /// still compiles and silently stores swapped values. The order here is ix, sx, rx, iy, sy,
        /// ry, zx, zy. This differs from the tee and channel types, so table rows cannot be reused
        /// across types without reordering them.
        /// </summary>
        public WShape(string name, double mn, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double k1, double h_tw, double bf_2tf, double ix, double sx, double rx, double iy, double sy, double ry, double zx, double zy, double j, double cw, double wno, double sw, double qf, double qw)
        {
            // Nothing is checked: a null name, a negative value or NaN is stored exactly as given.
            // No member is recomputed from the others, so H_TW and BF_2TF hold whatever the caller
            // passed.
            NAME = name;
            // mn takes the second slot. A list written for SShape, MShape or HPShape has 25
            // doubles against the 26 here, so it fails to compile rather than silently landing its
            // w value in MN.
            MN = mn;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            K1 = k1;
            H_TW = h_tw;
            BF_2TF = bf_2tf;
            // Example: if only the eight-value block is passed in tee order (ix, zx, sx, rx, iy,
            // zy, sy, ry), SX gets zx, RX gets sx, IY gets rx, SY gets iy, RY gets zy, ZX gets sy
            // and ZY gets ry. Only IX survives unchanged.
            IX = ix;
            SX = sx;
            RX = rx;
            IY = iy;
            SY = sy;
            RY = ry;
            ZX = zx;
            ZY = zy;
            J = j;
            CW = cw;
            WNO = wno;
            SW = sw;
            QF = qf;
            QW = qw;
        }
    }
    /// <summary>
    /// This class has the same members and the same constructor order as STShape and MTShape. A
    /// change to one of these three usually has to be mirrored in the other two.
    /// </summary>
    public class WTShape : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double Y { get; set; }
        public override double YP { get; set; }
        public override double H_TW { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double RO { get; set; }
        public override double H { get; set; }
        public override double QS { get; set; }
        /// <summary>
        /// Here the order after ix is zx, sx, rx, iy, zy, sy, ry. That interleaves zx and zy,
        /// unlike WShape. Data rows must follow this sequence exactly.
        /// </summary>
        public WTShape(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double y, double yp, double h_tw, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double j, double cw, double ro, double h, double qs)
        {
            // The assignments follow the parameter list one for one. The tee list has 24 doubles
            // and each channel list has 23, so a channel list passed here fails to compile, while
            // a list from either other tee type fits exactly.
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            // y and yp follow kdet here. In LLShape they follow t, and in Angle they interleave
            // with x and xp as x, y, xp, yp, so values cannot be copied between these types by
            // position.
            Y = y;
            YP = yp;
            H_TW = h_tw;
            // ZX is stored right after IX, and ZY right after IY. Example: a block in WShape order
            // (ix, sx, rx, iy, sy, ry, zx, zy) would put sx in ZX, rx in SX, iy in RX, sy in IY,
            // ry in ZY, zx in SY and zy in RY.
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            J = j;
            CW = cw;
            RO = ro;
            H = h;
            QS = qs;
        }
    }
    /// <summary>
    /// Same layout as WTShape. Unset inherited members such as K1, BF_2TF and OD read 0.
    /// </summary>
    public class STShape : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double Y { get; set; }
        public override double YP { get; set; }
        public override double H_TW { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double RO { get; set; }
        public override double H { get; set; }
        public override double QS { get; set; }
        /// <summary>
        /// This signature is identical to those of WTShape and MTShape, so changing new WTShape to
        /// new STShape in a call stores exactly the same values. The only difference that remains
        /// is the runtime type, which matters only where code tests for it.
        /// </summary>
        public STShape(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double y, double yp, double h_tw, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double j, double cw, double ro, double h, double qs)
        {
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            Y = y;
            YP = yp;
            H_TW = h_tw;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            J = j;
            CW = cw;
            RO = ro;
            H = h;
            // qs is the last value in every tee list, so a list one value short fails to compile
            // rather than leaving QS at 0.
            QS = qs;
        }
    }
    /// <summary>
    /// Same property set as WShape, minus MN. The constructor has no mn argument, so a WShape
    /// argument list cannot be passed here unchanged: dropping mn shifts every following value by
    /// one.
    /// </summary>
    public class SShape : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double K1 { get; set; }
        public override double H_TW { get; set; }
        public override double BF_2TF { get; set; }
        public override double IX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double ZX { get; set; }
        public override double ZY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double WNO { get; set; }
        public override double SW { get; set; }
        public override double QF { get; set; }
        public override double QW { get; set; }
        /// <summary>
        /// Constructor order matches WShape from w onward.
        /// </summary>
        public SShape(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double k1, double h_tw, double bf_2tf, double ix, double sx, double rx, double iy, double sy, double ry, double zx, double zy, double j, double cw, double wno, double sw, double qf, double qw)
        {
            // SShape, MShape and HPShape run the same 25 assignments in the same order. Identical
            // arguments give member-for-member identical records whose runtime type alone tells
            // them apart.
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            K1 = k1;
            H_TW = h_tw;
            BF_2TF = bf_2tf;
            IX = ix;
            SX = sx;
            RX = rx;
            IY = iy;
            SY = sy;
            RY = ry;
            ZX = zx;
            ZY = zy;
            J = j;
            CW = cw;
            WNO = wno;
            SW = sw;
            QF = qf;
            QW = qw;
        }
    }
    /// <summary>
    /// Pipe stores both OD and ID, while HSSPipe stores OD but not ID and adds C. The two
    /// round-section types are not interchangeable when reading properties.
    /// </summary>
    public class Pipe : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double OD { get; set; }
        /// <summary>
        /// Pipe is the only subclass that overrides ID, so it is the only record on which ID can be
        /// nonzero straight from a constructor.
        /// </summary>
        public override double ID { get; set; }
        public override double TNOM { get; set; }
        public override double TDES { get; set; }
        public override double D_T { get; set; }
        public override double IX { get; set; }
        public override double SX { get; set; }
        public override double ZX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        /// <summary>
        /// The order after d_t is ix, sx, zx, rx. Note that sx comes before zx here, unlike
        /// HSSPipe, where zx comes first.
        /// </summary>
        public Pipe(string name, double w, double a, double od, double id, double tnom, double tdes, double d_t, double ix, double sx, double zx, double rx, double iy, double zy, double sy, double ry, double j)
        {
            // Pipe and HSSPipe both take 17 arguments. The compiler cannot catch a call that
            // passes one type's list to the other.
            NAME = name;
            W = w;
            A = a;
            OD = od;
            // Example: an HSSPipe list passed here stores tnom in ID, tdes in TNOM, d_t in TDES,
            // ix in D_T, zx in IX, rx in ZX, iy in RX, zy in IY, sy in ZY, ry in SY, j in RY and c
            // in J. Only NAME, W, A, OD and SX keep their right values.
            ID = id;
            TNOM = tnom;
            TDES = tdes;
            D_T = d_t;
            IX = ix;
            SX = sx;
            ZX = zx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            // j is the final value. Pipe leaves C, CW, KDES and every flange and tee member at 0.
            J = j;
        }
    }
    /// <summary>
    /// Same layout and constructor order as WTShape.
    /// </summary>
    public class MTShape : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double Y { get; set; }
        public override double YP { get; set; }
        public override double H_TW { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double RO { get; set; }
        public override double H { get; set; }
        public override double QS { get; set; }
        /// <summary>
        /// The list has 25 arguments, the same as WTShape and STShape. That is one more than either
        /// channel constructor, whose lists end at h without qs.
        /// </summary>
        public MTShape(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double y, double yp, double h_tw, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double j, double cw, double ro, double h, double qs)
        {
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            Y = y;
            YP = yp;
            H_TW = h_tw;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            J = j;
            CW = cw;
            RO = ro;
            H = h;
            QS = qs;
        }
    }
    /// <summary>
    /// Same layout and constructor order as SShape (no mn).
    /// </summary>
    public class MShape : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double K1 { get; set; }
        public override double H_TW { get; set; }
        public override double BF_2TF { get; set; }
        public override double IX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double ZX { get; set; }
        public override double ZY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double WNO { get; set; }
        public override double SW { get; set; }
        public override double QF { get; set; }
        public override double QW { get; set; }
        /// <summary>
        /// MShape takes the same 25 doubles as SShape and HPShape and has no mn parameter. MN on an
        /// MShape reads 0 even when the source data carried such a value.
        /// </summary>
        public MShape(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double k1, double h_tw, double bf_2tf, double ix, double sx, double rx, double iy, double sy, double ry, double zx, double zy, double j, double cw, double wno, double sw, double qf, double qw)
        {
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            K1 = k1;
            H_TW = h_tw;
            BF_2TF = bf_2tf;
            IX = ix;
            SX = sx;
            RX = rx;
            IY = iy;
            SY = sy;
            RY = ry;
            // Here, as in WShape, SShape and HPShape, ZX and ZY are assigned after RY. Every other
            // constructor takes zx right after ix, except Pipe, which puts sx between them.
            ZX = zx;
            ZY = zy;
            J = j;
            CW = cw;
            WNO = wno;
            SW = sw;
            QF = qf;
            QW = qw;
        }
    }
    /// <summary>
    /// Channels store X, E0 and XP instead of Y and YP, and have no QS. Code written for tees must
    /// not assume those members are filled.
    /// </summary>
    public class MCChannel : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        /// <summary>
        /// H_TW is not overridden here either, so H_TW, Y, YP and QS all read 0 on a channel.
        /// </summary>
        public override double X { get; set; }
        public override double E0 { get; set; }
        public override double XP { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double RO { get; set; }
        public override double H { get; set; }
        /// <summary>
        /// The order after kdet is x, e0, xp, then ix, zx, sx, rx. It is identical to CChannel.
        /// </summary>
        public MCChannel(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double x, double e0, double xp, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double j, double cw, double ro, double h)
        {
            // MCChannel and CChannel take 24 arguments, one fewer than the tee constructors. A tee
            // list therefore fails to compile here rather than shifting.
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            // x, e0 and xp fill the slots that the tees use for y, yp and h_tw. A tee list adapted
            // for a channel needs those three values replaced and its final qs removed.
            X = x;
            E0 = e0;
            XP = xp;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            J = j;
            CW = cw;
            RO = ro;
            H = h;
        }
    }
    /// <summary>
    /// LLShape sets RY but not IY, SY or ZY, so those read 0 for this type. Its constructor takes
    /// only 16 values.
    /// </summary>
    public class LLShape : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double B { get; set; }
        public override double T { get; set; }
        public override double Y { get; set; }
        public override double YP { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        /// <summary>
        /// RY is the only member of the IY, SY, ZY and RY group stored here. Generic code reading
        /// IY from an LLShape gets 0.
        /// </summary>
        public override double RY { get; set; }
        public override double RO { get; set; }
        public override double H { get; set; }
        /// <summary>
        /// LLShape also leaves J, CW, KDES, KDET and every flange member at 0. Of the members that
        /// all types share, only NAME, W, A, IX, SX, RX, ZX and RY hold data here.
        /// </summary>
        public override double QS { get; set; }
        /// <summary>
        /// The order is w, a, d, b, t, y, yp, then ix, zx, sx, rx, ry, ro, h, qs.
        /// </summary>
        public LLShape(string name, double w, double a, double d, double b, double t, double y, double yp, double ix, double zx, double sx, double rx, double ry, double ro, double h, double qs)
        {
            // With 16 arguments, this constructor has the shortest list. After yp it follows the
            // tee run of ix, zx, sx, rx, then jumps straight to ry.
            NAME = name;
            W = w;
            A = a;
            D = d;
            // B and T stand where the tees use BF, TW and TF. D is still set, so an LLShape holds
            // D, B and T together, as Angle does.
            B = b;
            T = t;
            Y = y;
            YP = yp;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            RY = ry;
            RO = ro;
            H = h;
            QS = qs;
        }
    }
    /// <summary>
    /// HSSPipe does not override ID, so ID reads 0. Use OD and TDES or TNOM for wall geometry.
    /// </summary>
    public class HSSPipe : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double OD { get; set; }
        public override double TNOM { get; set; }
        public override double TDES { get; set; }
        public override double D_T { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        /// <summary>
        /// Pipe has no C and HSSPipe has no ID, so the two signatures keep the same length of 17.
        /// </summary>
        public override double C { get; set; }
        /// <summary>
        /// The order after d_t is ix, zx, sx, rx, unlike Pipe, which puts sx before zx. The final
        /// argument c goes to C.
        /// </summary>
        public HSSPipe(string name, double w, double a, double od, double tnom, double tdes, double d_t, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double j, double c)
        {
            NAME = name;
            W = w;
            A = a;
            OD = od;
            // Example: a Pipe list passed here stores id in TNOM, tnom in TDES, tdes in D_T, d_t
            // in IX, ix in ZX, zx in RX, rx in IY, iy in ZY, zy in SY, sy in RY, ry in J and j in
            // C. As in the reverse case, only NAME, W, A, OD and SX come out right.
            TNOM = tnom;
            TDES = tdes;
            D_T = d_t;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            J = j;
            C = c;
        }
    }
    /// <summary>
    /// Rectangular tubes use HT and B for their outer dimensions, not D and BF, which stay 0. B_T
    /// and H_T are stored as given, not computed from the other values.
    /// </summary>
    public class HSSTube : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double HT { get; set; }
        public override double B { get; set; }
        public override double TNOM { get; set; }
        public override double TDES { get; set; }
        public override double B_T { get; set; }
        public override double H_T { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double C { get; set; }
        /// <summary>
        /// The order is ht before b, and b_t before h_t. These pairs are easy to swap because both
        /// members of each pair are doubles.
        /// </summary>
        public HSSTube(string name, double w, double a, double ht, double b, double tnom, double tdes, double b_t, double h_t, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double j, double cw, double c)
        {
            // HSSTube shares TNOM and TDES with the pipe types but has no OD or D_T. b_t and h_t
            // sit right after tdes, in the place that d_t holds in the pipe lists.
            NAME = name;
            W = w;
            A = a;
            HT = ht;
            B = b;
            TNOM = tnom;
            TDES = tdes;
            B_T = b_t;
            H_T = h_t;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            J = j;
            // CW is set here, though neither pipe type sets it. C, set next, is shared only with
            // HSSPipe.
            CW = cw;
            C = c;
        }
    }
    /// <summary>
    /// Same layout and constructor order as SShape and MShape.
    /// </summary>
    public class HPShape : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double K1 { get; set; }
        public override double H_TW { get; set; }
        public override double BF_2TF { get; set; }
        public override double IX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double ZX { get; set; }
        public override double ZY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double WNO { get; set; }
        public override double SW { get; set; }
        public override double QF { get; set; }
        public override double QW { get; set; }
        /// <summary>
        /// HPShape is a separate type, so an HPShape is not an SShape or an MShape. A type test
        /// against either of them fails even though the stored members match.
        /// </summary>
        public HPShape(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double k1, double h_tw, double bf_2tf, double ix, double sx, double rx, double iy, double sy, double ry, double zx, double zy, double j, double cw, double wno, double sw, double qf, double qw)
        {
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            K1 = k1;
            H_TW = h_tw;
            BF_2TF = bf_2tf;
            IX = ix;
            SX = sx;
            RX = rx;
            IY = iy;
            SY = sy;
            RY = ry;
            ZX = zx;
            ZY = zy;
            J = j;
            CW = cw;
            WNO = wno;
            SW = sw;
            QF = qf;
            QW = qw;
        }
    }
    /// <summary>
    /// Same layout and constructor order as MCChannel.
    /// </summary>
    public class CChannel : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double BF { get; set; }
        public override double TW { get; set; }
        public override double TF { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double X { get; set; }
        public override double E0 { get; set; }
        public override double XP { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double RO { get; set; }
        public override double H { get; set; }
        /// <summary>
        /// This signature matches MCChannel exactly, so swapping the type name in a call compiles
        /// and stores the same values. A channel list must still carry e0 between x and xp; no
        /// other type sets that member.
        /// </summary>
        public CChannel(string name, double w, double a, double d, double bf, double tw, double tf, double kdes, double kdet, double x, double e0, double xp, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double j, double cw, double ro, double h)
        {
            NAME = name;
            W = w;
            A = a;
            D = d;
            BF = bf;
            TW = tw;
            TF = tf;
            KDES = kdes;
            KDET = kdet;
            X = x;
            E0 = e0;
            XP = xp;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            J = j;
            CW = cw;
            RO = ro;
            H = h;
        }
    }
    /// <summary>
    /// Angle is the only type that sets RZ and TAN_ALPHA. It has both the X/XP and Y/YP pairs, and
    /// uses B and T instead of BF, TW and TF.
    /// </summary>
    public class Angle : SteelShape
    {
        public override string NAME { get; set; }
        public override double W { get; set; }
        public override double A { get; set; }
        public override double D { get; set; }
        public override double B { get; set; }
        public override double T { get; set; }
        public override double KDES { get; set; }
        public override double KDET { get; set; }
        public override double X { get; set; }
        public override double Y { get; set; }
        public override double XP { get; set; }
        public override double YP { get; set; }
        public override double IX { get; set; }
        public override double ZX { get; set; }
        public override double SX { get; set; }
        public override double RX { get; set; }
        public override double IY { get; set; }
        public override double ZY { get; set; }
        public override double SY { get; set; }
        public override double RY { get; set; }
        public override double RZ { get; set; }
        public override double J { get; set; }
        public override double CW { get; set; }
        public override double RO { get; set; }
        public override double H { get; set; }
        public override double TAN_ALPHA { get; set; }
        public override double QS { get; set; }
        /// <summary>
        /// At 27 values this is the longest list. The order runs x, y, xp, yp, then ix, zx, sx, rx,
        /// iy, zy, sy, ry, rz, followed by j, cw, ro, h, tan_alpha, qs.
        /// </summary>
        public Angle(string name, double w, double a, double d, double b, double t, double kdes, double kdet, double x, double y, double xp, double yp, double ix, double zx, double sx, double rx, double iy, double zy, double sy, double ry, double rz, double j, double cw, double ro, double h, double tan_alpha, double qs)
        {
            // An Angle list has 26 doubles after the name, the same count as a WShape list, so
            // passing one constructor's values to the other compiles. Example: an Angle list given
            // to WShape stores w in MN, a in W, d in A, b in D, t in BF, and so on to the end.
            NAME = name;
            W = w;
            A = a;
            D = d;
            // Angle is the only type that sets KDES and KDET without setting BF, TW or TF.
            B = b;
            T = t;
            KDES = kdes;
            KDET = kdet;
            X = x;
            Y = y;
            XP = xp;
            YP = yp;
            IX = ix;
            ZX = zx;
            SX = sx;
            RX = rx;
            IY = iy;
            ZY = zy;
            SY = sy;
            RY = ry;
            RZ = rz;
            J = j;
            CW = cw;
            RO = ro;
            H = h;
            // tan_alpha is stored as given and not derived from any other member. TAN_ALPHA reads
            // 0 on every other type, as RZ does.
            TAN_ALPHA = tan_alpha;
            QS = qs;
        }
    }
}
