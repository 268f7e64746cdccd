using System;
using System.Linq;
using System.Text;

namespace YouTubeDownloader
{
    /// <summary>
    /// Searches for a width x height near DesiredVideoWidth/Height that keeps a given aspect ratio.
    /// The computed side must be a multiple of modular (8), and the trace goes to sbResult.
    /// </summary>
    public class cResizeResolution
    {
        private int nWidth;
        private int nHeight;
        #region "Property"
        public int DesiredVideoWidth
        {
            get { return nWidth; }
            set { nWidth = value; }
        }
        public int DesiredVideoHeight
        {
            get { return nHeight; }
            set { nHeight = value; }
        }
        #endregion

        double width;
        double height;
        double ratio;
        double ratioError;
        string ratioString = "";
        byte modular = 8;

        public System.Text.StringBuilder sbResult = new System.Text.StringBuilder();
        public cResizeResolution()
        {
            nWidth = 320;
            nHeight = 240;
            height = width = ratio=0;
        }
        /// <summary>
        /// Accepts "w/h", "w:h", "wxh" or a plain number. On any error the message goes to sbResult
        /// and ratio stays 0, which GetProportionateRes rejects.
        /// </summary>
        public cResizeResolution(string ratio)
        {
            string[] s=null;
            bool bRatioExists = true;
            nWidth = 320;
            nHeight = 240;
            try
            {

                height = width = this.ratio = ratioError = 0;

                if (ratio.Contains("/"))
                {
                    s = ratio.Split(new Char[] { '/' });
                }
                else if (ratio.Contains(":"))
                {
                    s = ratio.Split(new Char[] { ':' });
                }
                else if (ratio.Contains("x"))
                {
                    s = ratio.Split(new Char[] { 'x' });
                }
                else
                {
                    bRatioExists = false;
                    this.ratio = Convert.ToDouble(ratio);
                    ratioString = Convert.ToString(this.ratio);
                }
                if (bRatioExists)
                {
                    if (s.Length != 2)
                    {
                        sbResult.Append("Unrecognizable ratio format." + Environment.NewLine);
                        return;
                    }

                    width = Convert.ToDouble(s[0]);
                    height = Convert.ToDouble(s[1]);
                    if (width == 0 || height == 0)
                    {
                        sbResult.Append("Ratio cannot be 0 or infinity." + Environment.NewLine);
                        return;
                    }
                    this.ratio = (double)width / height;

                    // Whole values print without decimals, so 16.0 prints as "16".
                    if (width % 1 == 0)
                        ratioString += ((int)width).ToString();
                    else
                        ratioString += width.ToString();

                    ratioString += ":";

                    if (height % 1 == 0)
                        ratioString += ((int)height).ToString();
                    else
                        ratioString += height.ToString();

                    // Integer ratios are reduced for display: 1920:1080 has GCD 120 and becomes
                    // 16:9.
                    if (width % 1 == 0 && height % 1 == 0)
                    {
                        long tmp = Euclid_GCD((int)width, (int)height);
                        width /= tmp;
                        height /= tmp;
                        ratioString = ((int)width).ToString() + ":" + ((int)height).ToString();
                    }
                }
            }
            catch (Exception oEx)
            {
                sbResult.Append(oEx.Message + Environment.NewLine);
            }
            // Cleared so GetProportionateRes starts from its own values. The early returns above
            // skip this.
            width = height = 0;
        }

        /// <summary>
        /// Returns the candidate with the smallest aspect error. For an invalid ratio it returns
        /// the desired size unchanged.
        /// </summary>
        public string GetProportionateRes()
        {
            string retval=string.Empty;
            try
            {
                retval = nWidth.ToString() + "x" + nHeight.ToString();
                double diff = 100.0;


                sbResult.Append("===== iPod VIDEO RESOLUTION CALCULATOR =====" + Environment.NewLine);


                if (ratio > 0)
                    sbResult.Append("Ratio: " + ratioString + " = " + ratio + Environment.NewLine);
                else
                {
                    sbResult.Append("Invalid ratio; user entered: \"" + ratioString + "\"." + Environment.NewLine);
                    return retval;
                }

                // A square ratio uses the desired height for both sides.
                if (ratio == 1)
                {
                    retval = string.Format("{0}x{0}", nHeight);
                    diff = 0;
                    sbResult.Append(retval + Environment.NewLine);
                }
                else if (ratio < 1)
                {
                    height = nHeight;
                    bool bres = true;

                    // Portrait case: height steps up by 8 from the desired height until the
                    // computed width exceeds the desired width. At 0.75, heights 240 and 248 give
                    // widths 180 and 186 (skipped), while 256 gives 192 (kept).
                    do
                    {
                        width = (int)(height * ratio);
                        if (width % 2 != 0)
                            width += 1;

                        // Error as a percentage of the target ratio. 192/256 against 0.75 gives 0.
                        ratioError = Math.Abs(100 * (((double)width / height - ratio) / ratio));

                        if (width % modular == 0)
                        {
                            if (bres)
                                bres = false;

                            sbResult.Append(((int)width).ToString() + " / " + ratioString + " = " + ((int)height) +
                                            ", AR % error: " + ratioError + ", " + Environment.NewLine);
                            sbResult.Append("res: " + ((int)width).ToString() + "x" + ((int)height) + Environment.NewLine);

                            if (ratioError < diff)
                            {
                                diff = ratioError;
                                retval = ((int)width).ToString() + "x" + ((int)height);
                            }
                        }

                        height += modular;
                    }
                    while (width <= nWidth);

                    // No candidate was a multiple of 8, so the desired height is kept and the
                    // width is rounded up to even.
                    if (bres)
                    {
                         height = (int)nHeight;
                         width = (int)(height * ratio);
                        if (width % 2 != 0)
                            width += 1;
                        sbResult.Append("No resolutions found; choosing resolution " + ((int)width).ToString() + "x" + ((int)height) + Environment.NewLine);
                        diff = 0;
                        retval = ((int)width).ToString() + "x" + ((int)height);
                    }
                }
                else
                {
                    width = nWidth;
                    bool bres = true;

                    // Landscape case, mirroring the branch above: width steps by 8 until height
                    // exceeds the desired height. At 16:9, width 320 gives 180 (skipped) and 328
                    // gives 184 (kept, error about 0.27).
                    do
                    {
                        height = (int)(width / ratio);
                        if (height % 2 != 0)
                            height += 1;

                        ratioError = Math.Abs(100 * (((double)width / height - ratio) / ratio));

                        if (height % modular == 0)
                        {
                            if (bres)
                                bres = false;

                            sbResult.Append(((int)width).ToString() + " / " + ratioString + " = " + ((int)height) +
                                            ", AR % error: " + ratioError + ", " + Environment.NewLine);
                            sbResult.Append("res: " + ((int)width).ToString() + "x" + ((int)height) + Environment.NewLine);

                            if (ratioError < diff)
                            {
                                diff = ratioError;
                                retval = ((int)width).ToString() + "x" + ((int)height);
                            }
                        }

                        width += modular;
                    }
                    while (height <= nHeight);

                    if (bres)
                    {
                        width = (int)nWidth;
                        height = (int)(width / ratio);
                        if (height % 2 != 0)
                            height += 1;
                        sbResult.Append("No resolutions found; choosing resolution " + ((int)width).ToString() + "x" + ((int)height) + Environment.NewLine);
                        diff = 0;
                        retval = ((int)width).ToString() + "x" + ((int)height);
                    }
                }                
            }
            catch (Exception)
            {
                
            }          
            return retval;
        }

        /// <summary>
        /// Iterative Euclid. For positive inputs it returns the greatest common divisor, so (1920,
        /// 1080) gives 120.
        /// </summary>
        static long Euclid_GCD(long a, long b)
{
    while (b != 0)
    {
        long t = b;
        b = a % b;
        a = t;
    }
 
    return a;
}

    }
}
