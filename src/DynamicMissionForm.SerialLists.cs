/*
 * Fills the form's serial lists with identifier strings, each an optional prefix (letters, or
 * letters with zeros or a hyphen) followed by a number taken from fixed numeric ranges. The one
 * method first empties the lists. It then works through blocks in which the shared list a is
 * cleared, loaded with {start, end} pairs, and expanded into one target list under one prefix.
 * Many lists are fed by several blocks with different prefixes, so a list's final order is the
 * order of its blocks in the code, not sorted by prefix or number. No input is read, so a second
 * call produces the same contents, because each list is emptied before its first batch is added.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace il2dover
{
    public partial class DynamicMissionForm : Form
    {
        /// <summary>
        /// Rebuilds every serial list in a single pass. A batch turns each pair {s, e} in a into
        /// the strings prefix + n for s &lt;= n &lt; e and appends them to one list; a batch with
        /// several pairs just concatenates their runs, leaving out the numbers between pairs. The
        /// cost grows with the total span of all ranges, well over a hundred thousand strings in
        /// all, most of them for defaultSerials.
        /// </summary>
        private void LoadSerials()
        {
            // These lists are all emptied before any batch runs because many of them are fed by
            // more than one batch further down. A Clear placed between two batches of the same
            // list would silently drop the entries added by the earlier one.
            defaultSerials.Clear();
            HurrMkIdec1937.Clear();
            HurrMkIfeb1940.Clear();
            HurrMkIIAaug1940.Clear();
            HurrMkIIAsep1940.Clear();
            HurrMkIIBapr1941.Clear();
            HurrMkIIBapr1943.Clear();
            HurrMkIIBjan1941.Clear();
            HurrMkIIBjul1941.Clear();
            HurrMkIIBmar1942.Clear();
            HurrMkIIBnov1941.Clear();
            HurrMkIIBnov1942.Clear();
            HurrMkIIBsep1941.Clear();
            HurrMkIIBsep1943.Clear();
            HurrMkIjul1940.Clear();
            HurrMkIjun1940.Clear();
            HurrMkImay1940.Clear();
            HurrMkInov1939.Clear();
            HurrMkIRCAF.Clear();
            HurrMkIsep1939.Clear();
            SpitMkIapr1940.Clear();
            SpitMkIaug1940.Clear();
            SpitMkIaug1941.Clear();
            SpitMkIdec1940.Clear();
            SpitMkIIaug1940.Clear();
            SpitMkIIfeb1941.Clear();
            SpitMkIImay1941.Clear();
            SpitMkIIsep1940.Clear();
            SpitMkIjul1940.Clear();
            SpitMkIjun1940.Clear();
            SpitMkIjun1941.Clear();
            SpitMkIpre1940.Clear();
            SpitMkIsep1940.Clear();
            SpitMkIX1943.Clear();
            SpitMkIXaug1942.Clear();
            SpitMkIXjul1942.Clear();
            SpitMkIXnov1942.Clear();
            SpitMkV1943.Clear();
            SpitMkVapr1942.Clear();
            SpitMkVaug1941.Clear();
            SpitMkVaug1942.Clear();
            SpitMkVdec1941.Clear();
            SpitMkVdec1942.Clear();
            SpitMkVjan1942.Clear();
            SpitMkVjun1941.Clear();
            SpitMkVjun1942.Clear();
            SpitMkVmar1942.Clear();
            SpitMkVmay1942.Clear();
            SpitMkVnov1941.Clear();
            SpitMkVnov1942.Clear();
            SpitMkVoct1941.Clear();
            SpitMkVsep1941.Clear();
            SpitMkXII.Clear();
            // The same {start, end} list is reused for every batch.
            List<int[]> a = new List<int[]>();
            // defaultSerials gets bare numbers with no prefix: the pair {100000, 199999} yields
            // "100000" through "199998", which is 99,999 strings, as the loop stops before the end
            // value.
            a.Add(new int[] { 100000, 199999 } );
            // A pair {s, e} contributes e - s entries, and a pair with s >= e contributes none.
            // ToString("F0") on an int prints plain digits with no decimals and no group
            // separators. A number never gains leading zeros this way, so any padding has to be
            // written into the prefix, as the AG batches below do.
            foreach (var c in a) for (int serial = c[0]; serial < c[1]; serial++) defaultSerials.Add(serial.ToString("F0"));
            // This Clear is what separates batches. Without it the pairs just expanded would stay
            // in a and be expanded again under the next prefix into the next list, so every batch
            // must begin with a.Clear().
            a.Clear();
            a.Add(new int[] { 1547, 2146 });
            // One pair gives 599 entries, L1547 to L2145.
            foreach (var c in a) for (int serial = c[0]; serial < c[1]; serial++) HurrMkIdec1937.Add("L" + serial.ToString("F0"));
            a.Clear();
            a.Add(new int[] { 2318, 2367 });
            a.Add(new int[] { 2380, 2409 });
            a.Add(new int[] { 2422, 2441 });
            a.Add(new int[] { 2453, 2502 });
            a.Add(new int[] { 2520, 2559 });
            a.Add(new int[] { 2582, 2631 });
            a.Add(new int[] { 2645, 2674 });
            a.Add(new int[] { 2700, 2729 });
            // Eight pairs give 292 entries, from N2318 up to N2728; numbers lying between one
            // pair's end and the next pair's start are not added.
            foreach (var c in a) for (int serial = c[0]; serial < c[1]; serial++) HurrMkIsep1939.Add("N" + serial.ToString("F0"));
            a.Clear();
            a.Add(new int[] { 2535, 2584 });
            a.Add(new int[] { 2614, 2653 });
            a.Add(new int[] { 2672, 2701 });
            a.Add(new int[] { 2713, 2732 });
            a.Add(new int[] { 2751, 2770 });
            a.Add(new int[] { 2792, 2836 });
            a.Add(new int[] { 2854, 2888 });
            a.Add(new int[] { 2900, 2924 });
            a.Add(new int[] { 2946, 2995 });
            // Nine pairs give 306 P entries, all below P3265 where the next batch's P numbers
            // begin, so the two lists built from these batches share no string.
            foreach (var c in a) for (int serial = c[0]; serial < c[1]; serial++) HurrMkInov1939.Add("P" + serial.ToString("F0"));
            a.Clear();
            a.Add(new int[] { 3265, 3279 });
            a.Add(new int[] { 3300, 3324 });
            a.Add(new int[] { 3345, 3364 });
            a.Add(new int[] { 3380, 3429 });
            a.Add(new int[] { 3448, 3492 });
            a.Add(new int[] { 3515, 3554 });
            a.Add(new int[] { 3574, 3623 });
            a.Add(new int[] { 3640, 3684 });
            a.Add(new int[] { 3700, 3739 });
            a.Add(new int[] { 3755, 3789 });
            a.Add(new int[] { 3802, 3836 });
            a.Add(new int[] { 3854, 3903 });
            a.Add(new int[] { 3920, 3944 });
            a.Add(new int[] { 3960, 3984 });
            // Fourteen pairs give 486 P entries for HurrMkIfeb1940, its only batch.
            foreach (var c in a) for (int serial = c[0]; serial < c[1]; serial++) HurrMkIfeb1940.Add("P" + serial.ToString("F0"));
            a.Clear();
            a.Add(new int[] { 5170, 5209 });
            // One pair gives 39 entries, P5170 to P5208.
            foreach (var c in a) for (int serial = c[0]; serial < c[1]; serial++) HurrMkIRCAF.Add("P" + serial.ToString("F0"));
            a.Clear();
            a.Add(new int[] { 958, 977 });
            // The two-letter prefix goes straight before the number with no separator, so the
            // first entry is "AE958"; 19 entries in all.
            foreach (var c in a) for (int serial = c[0]; serial < c[1]; serial++) HurrMkIjun1940.Add("AE" + serial.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 4074, 4123 });
            a.Add(new int[] { 4171, 4200 });
            a.Add(new int[] { 4213, 4232 });
            // From here on the loop variable named serial holds the {start, end} pair and i holds
            // the number, the reverse of the naming in the batches above; the behavior is
            // identical. Three pairs give 97 R entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkImay1940.Add("R" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 6533, 6582 });
            a.Add(new int[] { 6600, 6649 });
            a.Add(new int[] { 6665, 6704 });
            a.Add(new int[] { 6722, 6761 });
            a.Add(new int[] { 6776, 6825 });
            a.Add(new int[] { 6840, 6889 });
            a.Add(new int[] { 6913, 6962 });
            a.Add(new int[] { 6979, 7028 });
            // HurrMkIjul1940 is built from four batches: this V batch of 372 entries, then W, then
            // Z, then a second V batch. Entries keep that order, so the two runs of V entries are
            // not next to each other in the list.
            foreach(var serial in a) for (int i= serial[0]; i<serial[1]; i++)HurrMkIjul1940.Add("V" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 9110, 9159 });
            a.Add(new int[] { 9170, 9209 });
            a.Add(new int[] { 9215, 9244 });
            a.Add(new int[] { 9260, 9279 });
            a.Add(new int[] { 9290, 9329 });
            a.Add(new int[] { 9340, 9359 });
            // Six pairs give 194 W entries, appended after the V entries already in
            // HurrMkIjul1940.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIjul1940.Add("W" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 4022, 4071 }); // Z4022-4071.
            a.Add(new int[] { 4085, 4119 }); // Z4085-4119.
            a.Add(new int[] { 4161, 4205 }); // Z4161-4205.
            a.Add(new int[] { 4223, 4272 }); // Z4223-4272.
            a.Add(new int[] { 4308, 4327 }); // Z4308-4327.
            a.Add(new int[] { 4347, 4391 }); // Z4347-4391.
            a.Add(new int[] { 4415, 4434 }); // Z4415-4434.
            a.Add(new int[] { 4482, 4516 }); // Z4482-4516.
            a.Add(new int[] { 4532, 4581 }); // Z4532-4581.
            a.Add(new int[] { 4603, 4652 }); // Z4603-4652.
            a.Add(new int[] { 4686, 4720 }); // Z4686-4720.
            a.Add(new int[] { 4760, 4809 }); // Z4760-4809.
            a.Add(new int[] { 4832, 4876 }); // Z4832-4876.
            a.Add(new int[] { 4920, 4939 }); // Z4920-4939.
            // Fourteen pairs give 536 Z entries, appended to HurrMkIjul1940 after its W entries;
            // the next batch continues the Z numbers upward but into a different list.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIjul1940.Add("Z" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 4940, 4969 }); // Z4940-4969.
            a.Add(new int[] { 4987, 4989 }); // Z4987-4989.
            // HurrMkIIAsep1940 receives only this one batch.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIAsep1940.Add("Z" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 4990, 5006 }); // Z4990-5006.
            a.Add(new int[] { 5038, 5087 }); // Z5038-5087.
            a.Add(new int[] { 5117, 5161 }); // Z5117-5161.
            a.Add(new int[] { 5202, 5236 }); // Z5202-5236.
            a.Add(new int[] { 5252, 5271 }); // Z5252-5271.
            a.Add(new int[] { 5302, 5351 }); // Z5302-5351.
            a.Add(new int[] { 5376, 5395 }); // Z5376-5395.
            a.Add(new int[] { 5434, 5483 }); // Z5434-5483.
            a.Add(new int[] { 5529, 5563 }); // Z5529-5563.
            a.Add(new int[] { 5580, 5629 }); // Z5580-5629.
            a.Add(new int[] { 5649, 5693 }); // Z5649-5693.
            // Eleven pairs give 406 Z entries. HurrMkIIBapr1941 later also takes 19 AG entries,
            // ending with 425.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBapr1941.Add("Z" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 7200, 7209 });
            a.Add(new int[] { 7221, 7260 });
            a.Add(new int[] { 7276, 7318 });
            a.Add(new int[] { 7337, 7386 });
            a.Add(new int[] { 7400, 7446 });
            a.Add(new int[] { 7461, 7510 });
            a.Add(new int[] { 7533, 7572 });
            a.Add(new int[] { 7588, 7627 });
            a.Add(new int[] { 7644, 7690 });
            a.Add(new int[] { 7705, 7737 });
            a.Add(new int[] { 7741, 7780 });
            a.Add(new int[] { 7795, 7838 });
            a.Add(new int[] { 7851, 7862 });
            // A second V batch for HurrMkIjul1940, 483 entries starting at V7200. Together with
            // the three earlier batches that list ends with 1,585 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIjul1940.Add("V" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 2308, 2357 });
            a.Add(new int[] { 2382, 2426 });
            a.Add(new int[] { 2446, 2465 });
            a.Add(new int[] { 2479, 2528 });
            a.Add(new int[] { 2560, 2594 });
            a.Add(new int[] { 2624, 2643 });
            a.Add(new int[] { 2661, 2705 });
            a.Add(new int[] { 2741, 2775 });
            a.Add(new int[] { 2791, 2840 });
            a.Add(new int[] { 2882, 2931 });
            a.Add(new int[] { 2959, 2993 });
            a.Add(new int[] { 3017, 3036 });
            a.Add(new int[] { 3050, 3099 });
            a.Add(new int[] { 3143, 3187 });
            a.Add(new int[] { 3221, 3270 });
            a.Add(new int[] { 3310, 3359 });
            a.Add(new int[] { 3385, 3404 });
            a.Add(new int[] { 3421, 3470 });
            a.Add(new int[] { 3489, 3523 });
            a.Add(new int[] { 3554, 3598 });
            a.Add(new int[] { 3642, 3691 });
            a.Add(new int[] { 3740, 3784 });
            a.Add(new int[] { 3826, 3845 });
            a.Add(new int[] { 3885, 3919 });
            a.Add(new int[] { 3969, 4018 });
            // Twenty-five pairs give 975 Z entries, all below Z4022, the start of the Z batch fed
            // to HurrMkIjul1940.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBjan1941.Add("Z" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 958, 977 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIjun1940.Add("AE" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 948, 999 });
            // HurrMkIIAaug1940 is assembled from five batches, AF, three AG batches and AM, 491
            // entries in all. This one gives AF948 to AF998, 51 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIAaug1940.Add("AF" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 1, 9 });
            // The AG batches keep the number part three digits long by writing the zeros into the
            // prefix: a number from this pair goes through "AG00", so 5 becomes "AG005". A number
            // of 10 or more put through this prefix would come out with four digits, so this pair
            // must stay within one-digit numbers.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIAaug1940.Add("AG00" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 10, 99 });
            // Two-digit numbers take the single-zero prefix, so 42 becomes "AG042". The padding
            // only works while each of the three AG pairs stays within its own digit count.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIAaug1940.Add("AG0" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 100, 344 });
            // Three-digit numbers need no padding: 100 gives "AG100", and the batch runs up to
            // "AG343", 244 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIAaug1940.Add("AG" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 665, 684 });
            // Adds AG665 to AG683 to HurrMkIIBapr1941 after its Z entries, so that list mixes two
            // prefixes.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBapr1941.Add("AG" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 270, 369 });
            // The pair {270, 369} is expanded under AM here for HurrMkIIAaug1940 and again below
            // for HurrMkIIBsep1941, so the same 99 strings, AM270 to AM368, appear in both lists.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIAaug1940.Add("AM" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 696, 745 });
            a.Add(new int[] { 759, 793 });
            a.Add(new int[] { 818, 837 });
            a.Add(new int[] { 855, 899 });
            a.Add(new int[] { 914, 963 });
            a.Add(new int[] { 980, 986 });
            // HurrMkIIBjul1941 collects four prefixes in turn, BD, BE, BM and BN, for 1,314
            // entries; this first batch adds 201.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBjul1941.Add("BD" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 105, 117 });
            a.Add(new int[] { 130, 174 });
            a.Add(new int[] { 193, 242 });
            a.Add(new int[] { 274, 308 });
            a.Add(new int[] { 323, 372 });
            a.Add(new int[] { 394, 428 });
            a.Add(new int[] { 468, 517 });
            a.Add(new int[] { 546, 590 });
            a.Add(new int[] { 632, 651 });
            a.Add(new int[] { 667, 716 });
            // Ten pairs give 383 BE entries; the first pair {105, 117} adds just 12.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBjul1941.Add("BE" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 898, 936 });
            a.Add(new int[] { 947, 996 });
            // 87 BM entries. BM is also used later for SpitMkVapr1942 and SpitMkVmay1942, but at
            // numbers from 113 to 652, so the strings do not repeat across those lists.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBjul1941.Add("BM" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 103, 142 });
            a.Add(new int[] { 155, 189 });
            a.Add(new int[] { 203, 242 });
            a.Add(new int[] { 265, 298 });
            a.Add(new int[] { 311, 337 });
            a.Add(new int[] { 346, 389 });
            a.Add(new int[] { 399, 435 });
            a.Add(new int[] { 449, 497 });
            a.Add(new int[] { 512, 547 });
            a.Add(new int[] { 559, 603 });
            a.Add(new int[] { 624, 654 });
            a.Add(new int[] { 667, 705 });
            a.Add(new int[] { 719, 759 });
            a.Add(new int[] { 773, 802 });
            a.Add(new int[] { 818, 846 });
            a.Add(new int[] { 859, 882 });
            a.Add(new int[] { 896, 940 });
            a.Add(new int[] { 953, 987 });
            // Eighteen pairs give 643 BN entries, the last batch for HurrMkIIBjul1941.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBjul1941.Add("BN" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 270, 369 });
            // HurrMkIIBsep1941 gets only this batch, the same 99 AM strings already placed in
            // HurrMkIIAaug1940.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBsep1941.Add("AM" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 109, 141 });
            a.Add(new int[] { 154, 200 });
            a.Add(new int[] { 217, 245 });
            a.Add(new int[] { 259, 302 });
            a.Add(new int[] { 316, 362 });
            a.Add(new int[] { 378, 416 });
            a.Add(new int[] { 430, 479 });
            a.Add(new int[] { 493, 526 });
            a.Add(new int[] { 538, 566 });
            a.Add(new int[] { 579, 614 });
            a.Add(new int[] { 628, 675 });
            a.Add(new int[] { 692, 711 });
            a.Add(new int[] { 734, 772 });
            // HurrMkIIBmar1942 is filled from seven batches, BP, HL, HM, HV and HW here and BX and
            // JS further down, 2,115 entries in total. This BP batch of thirteen pairs gives 482.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBmar1942.Add("BP" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 544, 591 });
            a.Add(new int[] { 603, 634 });
            a.Add(new int[] { 654, 683 });
            a.Add(new int[] { 698, 747 });
            a.Add(new int[] { 767, 809 });
            a.Add(new int[] { 828, 867 });
            a.Add(new int[] { 879, 913 });
            a.Add(new int[] { 925, 941 });
            a.Add(new int[] { 953, 997 });
            // Nine pairs give 331 HL entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBmar1942.Add("HL" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 110, 157 });
            // One pair gives 47 HM entries, HM110 to HM156.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBmar1942.Add("HM" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 275, 317 });
            a.Add(new int[] { 333, 370 });
            a.Add(new int[] { 396, 445 });
            a.Add(new int[] { 468, 516 });
            a.Add(new int[] { 534, 560 });
            a.Add(new int[] { 577, 612 });
            a.Add(new int[] { 634, 674 });
            a.Add(new int[] { 696, 745 });
            a.Add(new int[] { 768, 799 });
            a.Add(new int[] { 815, 858 });
            a.Add(new int[] { 873, 921 });
            a.Add(new int[] { 943, 989 });
            // Twelve pairs give 494 HV entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBmar1942.Add("HV" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 115, 146 });
            a.Add(new int[] { 167, 207 });
            a.Add(new int[] { 229, 278 });
            a.Add(new int[] { 291, 323 });
            a.Add(new int[] { 345, 373 });
            a.Add(new int[] { 399, 444 });
            a.Add(new int[] { 467, 501 });
            a.Add(new int[] { 533, 572 });
            a.Add(new int[] { 596, 624 });
            a.Add(new int[] { 651, 686 });
            a.Add(new int[] { 713, 757 });
            a.Add(new int[] { 779, 808 });
            a.Add(new int[] { 834, 881 });
            // Thirteen pairs give 481 HW entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBmar1942.Add("HW" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 696, 731 });
            a.Add(new int[] { 745, 777 });
            a.Add(new int[] { 791, 832 });
            a.Add(new int[] { 846, 881 });
            a.Add(new int[] { 893, 936 });
            a.Add(new int[] { 949, 982 });
            // HurrMkIIBnov1942 gets KW here, KX and KZ next, and PJ much further down. This KW
            // batch adds 219.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBnov1942.Add("KW" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 101, 146 });
            a.Add(new int[] { 161, 202 });
            a.Add(new int[] { 220, 261 });
            a.Add(new int[] { 280, 307 });
            a.Add(new int[] { 321, 369 });
            a.Add(new int[] { 382, 425 });
            a.Add(new int[] { 452, 491 });
            a.Add(new int[] { 521, 567 });
            a.Add(new int[] { 579, 621 });
            a.Add(new int[] { 691, 736 });
            a.Add(new int[] { 749, 784 });
            a.Add(new int[] { 796, 838 });
            a.Add(new int[] { 851, 892 });
            a.Add(new int[] { 922, 967 });
            // Fourteen pairs give 580 KX entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBnov1942.Add("KX" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 111, 156 });
            a.Add(new int[] { 169, 201 });
            a.Add(new int[] { 216, 250 });
            a.Add(new int[] { 266, 301 });
            a.Add(new int[] { 319, 356 });
            a.Add(new int[] { 370, 412 });
            a.Add(new int[] { 424, 470 });
            a.Add(new int[] { 483, 526 });
            a.Add(new int[] { 540, 582 });
            a.Add(new int[] { 597, 612 });
            // KZ numbers are split by value between two lists: these ten pairs, KZ111 up to KZ611,
            // give 371 entries to HurrMkIIBnov1942, and the next batch starts HurrMkIIBapr1943 at
            // KZ613.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBnov1942.Add("KZ" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 613, 632 });
            a.Add(new int[] { 646, 688 });
            a.Add(new int[] { 702, 750 });
            a.Add(new int[] { 766, 801 });
            a.Add(new int[] { 817, 862 });
            a.Add(new int[] { 877, 920 });
            a.Add(new int[] { 933, 949 });
            // 248 KZ entries open HurrMkIIBapr1943, which then takes LA, LB and LD batches.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBapr1943.Add("KZ" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 101, 144 });
            // One pair gives 43 LA entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBapr1943.Add("LA" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 542, 575 });
            a.Add(new int[] { 588, 624 });
            a.Add(new int[] { 639, 687 });
            a.Add(new int[] { 707, 744 });
            a.Add(new int[] { 769, 801 });
            a.Add(new int[] { 827, 862 });
            a.Add(new int[] { 873, 913 });
            a.Add(new int[] { 927, 973 });
            a.Add(new int[] { 986, 999 });
            // Nine pairs give 320 LB entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBapr1943.Add("LB" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 100, 131 });
            a.Add(new int[] { 157, 185 });
            a.Add(new int[] { 199, 219 });
            a.Add(new int[] { 232, 266 });
            a.Add(new int[] { 287, 315 });
            a.Add(new int[] { 334, 351 });
            a.Add(new int[] { 369, 416 });
            a.Add(new int[] { 435, 470 });
            a.Add(new int[] { 487, 508 });
            a.Add(new int[] { 524, 539 });
            a.Add(new int[] { 577, 580 });
            a.Add(new int[] { 594, 632 });
            a.Add(new int[] { 651, 695 });
            a.Add(new int[] { 723, 749 });
            a.Add(new int[] { 772, 809 });
            a.Add(new int[] { 827, 866 });
            a.Add(new int[] { 885, 905 });
            a.Add(new int[] { 931, 979 });
            a.Add(new int[] { 993, 999 });
            // Nineteen pairs give 537 LD entries, the last batch for HurrMkIIBapr1943, which ends
            // with 1,148 entries. The pair {577, 580} adds only three.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBapr1943.Add("LD" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 121, 146 });
            a.Add(new int[] { 163, 183 });
            a.Add(new int[] { 201, 214 });
            a.Add(new int[] { 247, 273 });
            a.Add(new int[] { 291, 309 });
            a.Add(new int[] { 334, 368 });
            a.Add(new int[] { 387, 405 });
            a.Add(new int[] { 432, 449 });
            a.Add(new int[] { 456, 484 });
            a.Add(new int[] { 499, 535 });
            a.Add(new int[] { 552, 593 });
            a.Add(new int[] { 617, 665 });
            a.Add(new int[] { 679, 713 });
            a.Add(new int[] { 737, 769 });
            a.Add(new int[] { 784, 816 });
            a.Add(new int[] { 829, 867 });
            a.Add(new int[] { 885, 925 });
            a.Add(new int[] { 938, 966 });
            a.Add(new int[] { 979, 999 });
            // HurrMkIIBsep1943 is made from LE, LF, MW, PG and PZ batches in that order. This LE
            // batch of nineteen pairs gives 548.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBsep1943.Add("LE" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 101, 135 });
            a.Add(new int[] { 153, 184 });
            a.Add(new int[] { 197, 237 });
            a.Add(new int[] { 256, 298 });
            a.Add(new int[] { 313, 346 });
            a.Add(new int[] { 359, 405 });
            a.Add(new int[] { 418, 435 });
            a.Add(new int[] { 451, 482 });
            a.Add(new int[] { 494, 516 });
            a.Add(new int[] { 529, 542 });
            a.Add(new int[] { 559, 601 });
            a.Add(new int[] { 620, 660 });
            a.Add(new int[] { 674, 721 });
            a.Add(new int[] { 737, 774 });
            // Fourteen pairs give 475 LF entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBsep1943.Add("LF" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 335, 373 });
            // One pair gives 38 MW entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBsep1943.Add("MW" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 425, 456 });
            a.Add(new int[] { 469, 499 });
            a.Add(new int[] { 512, 554 });
            a.Add(new int[] { 567, 610 });
            // Four pairs give 146 PG entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBsep1943.Add("PG" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 730, 778 });
            a.Add(new int[] { 791, 835 });
            a.Add(new int[] { 848, 865 });
            // Three pairs give 109 PZ entries, the last batch for HurrMkIIBsep1943.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBsep1943.Add("PZ" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 885, 999 });
            // HurrMkIIBnov1941 receives only this batch, 114 entries from BW885 to BW998.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBnov1941.Add("BW" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 100, 134 });
            // This BX batch and the JS batch below go back to HurrMkIIBmar1942, after its HW
            // entries, rather than to the list filled by the batch just above. BX gives 34
            // entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBmar1942.Add("BX" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 219, 371 });
            a.Add(new int[] { 374, 468 });
            // Two JS pairs give 152 and 94 entries, 246 in all.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBmar1942.Add("JS" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 660, 695 });
            a.Add(new int[] { 711, 758 });
            a.Add(new int[] { 779, 813 });
            a.Add(new int[] { 842, 872 });
            // 146 PJ entries are appended to HurrMkIIBnov1942 after its KZ entries from much
            // earlier, bringing that list to 1,316.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) HurrMkIIBnov1942.Add("PJ" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 9787, 9999 });
            // SpitMkIpre1940 takes four batches, K, L and two N batches, 503 entries in all. This
            // K batch adds 212, K9787 to K9998.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIpre1940.Add("K" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 1000, 1096 });
            // 96 L entries, L1000 to L1095, all below L1097, where the BlenheimMkI L range begins
            // further down.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIpre1940.Add("L" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 3023, 3072 });
            a.Add(new int[] { 3091, 3130 });
            // Two pairs give 88 N entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIpre1940.Add("N" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 3160, 3203 });
            a.Add(new int[] { 3221, 3250 });
            a.Add(new int[] { 3264, 3299 });
            // This batch has the same prefix and list as the one above, so together they act as
            // one batch of five pairs, adding another 107 N entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIpre1940.Add("N" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 7280, 7329 });
            a.Add(new int[] { 7350, 7389 });
            // Two pairs give 88 P entries, the only batch for SpitMkIIaug1940.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIIaug1940.Add("P" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 7420, 7449 });
            a.Add(new int[] { 7490, 7509 });
            a.Add(new int[] { 7520, 7569 });
            a.Add(new int[] { 7590, 7629 });
            a.Add(new int[] { 7660, 7699 });
            a.Add(new int[] { 7730, 7759 });
            // Six pairs give 204 P entries, the only batch for SpitMkIIsep1940.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIIsep1940.Add("P" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 7770, 7789 });
            a.Add(new int[] { 7810, 7859 });
            a.Add(new int[] { 7880, 7929 });
            a.Add(new int[] { 7960, 7999 });
            a.Add(new int[] { 8010, 8049 });
            // SpitMkIIfeb1941 is fed by this batch and the next, 195 plus 146 entries, 341 in all.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIIfeb1941.Add("P" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 8070, 8099 });
            a.Add(new int[] { 8130, 8149 });
            a.Add(new int[] { 8160, 8209 });
            a.Add(new int[] { 8230, 8279 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIIfeb1941.Add("P" + i.ToString("F0"));
           
            a.Clear();
            a.Add(new int[] { 8360, 8399 });
            a.Add(new int[] { 8420, 8449 });
            a.Add(new int[] { 8460, 8479 });
            a.Add(new int[] { 8500, 8549 });
            a.Add(new int[] { 8560, 8609 });
            // SpitMkIImay1941 likewise takes two P batches, 185 and then 116 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIImay1941.Add("P" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 8640, 8679 });
            a.Add(new int[] { 8690, 8729 });
            a.Add(new int[] { 8740, 8759 });
            a.Add(new int[] { 8780, 8799 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIImay1941.Add("P" + i.ToString("F0"));
            
            a.Clear();
            a.Clear();
            a.Add(new int[] { 9305, 9339 });
            a.Add(new int[] { 9360, 9399 });
            // Two pairs give 73 entries, the only batch for SpitMkIapr1940.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIapr1940.Add("P" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 9420, 9469 });
            a.Add(new int[] { 9490, 9519 });
            a.Add(new int[] { 9540, 9550 });
            a.Add(new int[] { 9553, 9567 });
            // SpitMkIjun1940 takes 102 P entries here and 87 R entries in the next batch. The
            // pairs {9540, 9550} and {9553, 9567} add 10 and 14.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIjun1940.Add("P" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 6595, 6644 });
            a.Add(new int[] { 6683, 6721 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIjun1940.Add("R" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 6751, 6780 });
            a.Add(new int[] { 6799, 6818 });
            a.Add(new int[] { 6829, 6840 });
            a.Add(new int[] { 6879, 6928 });
            a.Add(new int[] { 6957, 6996 });
            a.Add(new int[] { 7015, 7028 });
            a.Add(new int[] { 7057, 7074 });
            // Seven pairs give 177 R entries for SpitMkIjul1940, its only batch.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIjul1940.Add("R" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 7114, 7163 });
            a.Add(new int[] { 7192, 7231 });
            a.Add(new int[] { 7250, 7279 });
            // Three pairs give 117 R entries, the only batch for SpitMkIjun1941.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIjun1941.Add("R" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 7290, 7309 });
            a.Add(new int[] { 7333, 7350 });
            // SpitMkVjun1941 starts with 36 R entries and then takes two W batches, 276 entries in
            // all.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjun1941.Add("R" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 3109, 3138 });
            a.Add(new int[] { 3168, 3187 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjun1941.Add("W" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 3207, 3216 });
            a.Add(new int[] { 3226, 3265 });
            a.Add(new int[] { 3305, 3334 });
            a.Add(new int[] { 3364, 3383 });
            a.Add(new int[] { 3403, 3412 });
            a.Add(new int[] { 3422, 3461 });
            a.Add(new int[] { 3501, 3530 });
            a.Add(new int[] { 3560, 3579 });
            // The second W batch for SpitMkVjun1941 adds 192. Its W numbers end below 3599, where
            // the W batch for SpitMkVaug1941 begins.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjun1941.Add("W" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 3599, 3608 });
            a.Add(new int[] { 3618, 3657 });
            a.Add(new int[] { 3697, 3726 });
            a.Add(new int[] { 3756, 3775 });
            a.Add(new int[] { 3795, 3804 });
            a.Add(new int[] { 3814, 3853 });
            a.Add(new int[] { 3893, 3902 });
            a.Add(new int[] { 3931, 3970 });
            // 192 W entries open SpitMkVaug1941, which later gains AB and AD batches for 387
            // entries in total.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVaug1941.Add("W" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 4009, 4038 });
            a.Add(new int[] { 4051, 4070 });
            a.Add(new int[] { 4101, 4110 });
            a.Add(new int[] { 4159, 4188 });
            a.Add(new int[] { 4231, 4280 });
            a.Add(new int[] { 4317, 4331 });
            a.Add(new int[] { 4336, 4356 });
            a.Add(new int[] { 4387, 4390 });
            a.Add(new int[] { 4409, 4428 });
            // Nine pairs give 191 X entries for SpitMkIaug1940. The next two batches continue the
            // X numbers upward into SpitMkIsep1940 and SpitMkIdec1940, so each X string lands in
            // exactly one of the three lists.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIaug1940.Add("X" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 4471, 4490 });
            a.Add(new int[] { 4539, 4562 });
            a.Add(new int[] { 4585, 4624 });
            a.Add(new int[] { 4641, 4685 });
            a.Add(new int[] { 4708, 4722 });
            a.Add(new int[] { 4765, 4789 });
            // Six pairs give 163 X entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIsep1940.Add("X" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 4815, 4859 });
            a.Add(new int[] { 4896, 4945 });
            a.Add(new int[] { 4988, 4997 });
            // Three pairs give 102 X entries, the only batch for SpitMkIdec1940.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIdec1940.Add("X" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 718, 767 });
            // One pair gives 49 AA entries, AA718 to AA766, the only batch for SpitMkVsep1941.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVsep1941.Add("AA" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 833, 882 });
            a.Add(new int[] { 902, 946 });
            a.Add(new int[] { 963, 982 });
            // Three pairs give 112 AA entries. SpitMkVoct1941 also takes an AD batch below, ending
            // with 307.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVoct1941.Add("AA" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 133, 152 });
            a.Add(new int[] { 167, 216 });
            // Two pairs give 68 AB entries. SpitMkVnov1941 later adds AD entries, reaching 165.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVnov1941.Add("AB" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 240, 284 });
            a.Add(new int[] { 320, 349 });
            a.Add(new int[] { 363, 382 });
            a.Add(new int[] { 401, 430 });
            a.Add(new int[] { 450, 469 });
            a.Add(new int[] { 487, 536 });
            // Six pairs give 189 AB entries. SpitMkVdec1941 later takes a BL batch, reaching 401.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVdec1941.Add("AB" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 779, 828 });
            a.Add(new int[] { 841, 875 });
            a.Add(new int[] { 892, 941 });
            a.Add(new int[] { 960, 994 });
            // AB numbers are split by value among three lists: 133 to 215 for SpitMkVnov1941, 240
            // to 535 for SpitMkVdec1941, and 779 to 993 here for SpitMkVaug1941, which gets 166.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVaug1941.Add("AB" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 111, 140 });
            // 29 AD entries, the last batch for SpitMkVaug1941.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVaug1941.Add("AD" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 176, 210 });
            a.Add(new int[] { 225, 274 });
            a.Add(new int[] { 288, 332 });
            a.Add(new int[] { 348, 397 });
            a.Add(new int[] { 411, 430 });
            // Five pairs give 195 AD entries for SpitMkVoct1941, while the next batch puts the
            // higher AD numbers into SpitMkVnov1941.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVoct1941.Add("AD" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 449, 478 });
            a.Add(new int[] { 498, 517 });
            a.Add(new int[] { 535, 584 });
            // Three pairs give 97 AD entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVnov1941.Add("AD" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 212, 261 });
            // One pair gives 49 AR entries, the only batch for SpitMkIaug1941.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIaug1941.Add("AR" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 274, 298 });
            a.Add(new int[] { 318, 347 });
            // Two pairs give 53 AR entries. SpitMkVjan1942 later takes 187 BL entries, reaching
            // 240.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjan1942.Add("AR" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 362, 406 });
            a.Add(new int[] { 422, 471 });
            a.Add(new int[] { 488, 532 });
            a.Add(new int[] { 546, 570 });
            a.Add(new int[] { 592, 621 });
            // Five pairs give 190 AR entries. SpitMkVmar1942 is completed by BL and BP batches
            // further down, reaching 445.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVmar1942.Add("AR" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 231, 267 });
            a.Add(new int[] { 285, 304 });
            a.Add(new int[] { 311, 356 });
            a.Add(new int[] { 365, 391 });
            a.Add(new int[] { 403, 450 });
            a.Add(new int[] { 461, 500 });
            // BL numbers are split by value among three lists: 231 to 499 here for SpitMkVdec1941,
            // then SpitMkVjan1942, then SpitMkVmar1942. This batch gives 212.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVdec1941.Add("BL" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 509, 551 });
            a.Add(new int[] { 562, 600 });
            a.Add(new int[] { 613, 647 });
            a.Add(new int[] { 655, 699 });
            a.Add(new int[] { 707, 736 });
            // Five pairs give 187 BL entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjan1942.Add("BL" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 748, 789 });
            a.Add(new int[] { 801, 833 });
            a.Add(new int[] { 846, 864 });
            a.Add(new int[] { 887, 909 });
            a.Add(new int[] { 918, 941 });
            a.Add(new int[] { 956, 998 });
            // Six pairs give 178 BL entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVmar1942.Add("BL" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 113, 162 });
            a.Add(new int[] { 176, 211 });
            a.Add(new int[] { 227, 274 });
            a.Add(new int[] { 289, 329 });
            a.Add(new int[] { 343, 386 });
            // SpitMkVapr1942 is built from this BM batch of 214 entries and two BR batches, 464 in
            // all.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVapr1942.Add("BM" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 399, 430 });
            a.Add(new int[] { 447, 493 });
            a.Add(new int[] { 508, 543 });
            a.Add(new int[] { 556, 597 });
            a.Add(new int[] { 624, 653 });
            // Five pairs give 182 BM entries. SpitMkVmay1942 later takes EN entries, reaching 219.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVmay1942.Add("BM" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 844, 878 });
            a.Add(new int[] { 950, 993 });
            // Two pairs give 77 BP entries for SpitMkVmar1942; these numbers lie above every BP
            // number used for HurrMkIIBmar1942.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVmar1942.Add("BP" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 106, 143 });
            a.Add(new int[] { 159, 205 });
            // Two pairs give 83 BR entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVapr1942.Add("BR" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 226, 256 });
            a.Add(new int[] { 282, 330 });
            a.Add(new int[] { 344, 393 });
            a.Add(new int[] { 459, 499 });
            // This batch shares prefix and list with the one above, adding 167 more BR entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVapr1942.Add("BR" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 515, 549 });
            a.Add(new int[] { 562, 605 });
            // SpitMkVjun1942 begins with 77 BR entries and later takes EN and two EP batches, 491
            // in total.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjun1942.Add("BR" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 621, 640 });
            a.Add(new int[] { 977, 987 });
            // Two pairs give 29 BR entries. SpitMkIXjul1942 then takes two BS batches, reaching
            // 254.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIXjul1942.Add("BR" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 104, 152 });
            // One pair gives 48 BS entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIXjul1942.Add("BS" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 157, 202 });
            a.Add(new int[] { 218, 255 });
            a.Add(new int[] { 271, 319 });
            a.Add(new int[] { 335, 354 });
            a.Add(new int[] { 383, 411 });
            // Five pairs give 177 BS entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIXjul1942.Add("BS" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 427, 474 });
            a.Add(new int[] { 506, 515 });
            a.Add(new int[] { 530, 559 });
            // Three pairs give 85 BS entries, the only batch for SpitMkIXaug1942.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIXaug1942.Add("BS" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 600, 644 });
            a.Add(new int[] { 657, 690 });
            // SpitMkVnov1942 is fed by EE, EP and three ER batches, 865 entries in all. This batch
            // adds 77.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVnov1942.Add("EE" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 713, 753 });
            a.Add(new int[] { 766, 811 });
            a.Add(new int[] { 834, 867 });
            // Three pairs give 118 EE entries. SpitMkVdec1942 later adds 208 ES entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVdec1942.Add("EE" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 526, 570 });
            a.Add(new int[] { 584, 616 });
            // SpitMkV1943 is fed by two EF batches, a JF batch and a JG batch, 957 entries in all.
            // This batch adds 76.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkV1943.Add("EF" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 629, 656 });
            a.Add(new int[] { 671, 710 });
            a.Add(new int[] { 715, 753 });
            // Three pairs give 104 more EF entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkV1943.Add("EF" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 112, 148 });
            a.Add(new int[] { 171, 207 });
            // Two pairs give 72 EN entries, the only batch for SpitMkIXnov1942.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIXnov1942.Add("EN" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 221, 238 });
            // One pair gives 17 EN entries. SpitMkXII takes 36 more below, for 53.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkXII.Add("EN" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 239, 259 });
            a.Add(new int[] { 265, 270 });
            a.Add(new int[] { 285, 315 });
            a.Add(new int[] { 349, 370 });
            a.Add(new int[] { 385, 408 });
            a.Add(new int[] { 444, 483 });
            // EN numbers are spread by value over several lists; this batch gives 138 to
            // SpitMkIX1943, and the next adds 76.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIX1943.Add("EN" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 490, 534 });
            a.Add(new int[] { 551, 583 });
            // Two pairs give 76 EN entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkIX1943.Add("EN" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 601, 637 });
            // One pair gives 36 EN entries, the second batch for SpitMkXII.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkXII.Add("EN" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 763, 800 });
            // One pair gives 37 EN entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVmay1942.Add("EN" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 821, 867 });
            a.Add(new int[] { 888, 932 });
            a.Add(new int[] { 944, 981 });
            // Three pairs give 127 EN entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjun1942.Add("EN" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 107, 152 });
            a.Add(new int[] { 164, 213 });
            // Two pairs give 94 EP entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjun1942.Add("EP" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 226, 260 });
            a.Add(new int[] { 275, 316 });
            a.Add(new int[] { 327, 366 });
            a.Add(new int[] { 380, 417 });
            a.Add(new int[] { 431, 473 });
            // Five pairs give 193 EP entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVjun1942.Add("EP" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 485, 523 });
            a.Add(new int[] { 536, 579 });
            a.Add(new int[] { 594, 624 });
            a.Add(new int[] { 636, 669 });
            a.Add(new int[] { 682, 729 });
            // Five pairs give 191 EP entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVnov1942.Add("EP" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 747, 795 });
            a.Add(new int[] { 812, 847 });
            a.Add(new int[] { 869, 915 });
            a.Add(new int[] { 951, 990 });
            // Four pairs give 168 EP entries, the only batch for SpitMkVaug1942.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVaug1942.Add("EP" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 114, 146 });
            // One pair gives 32 ER entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVnov1942.Add("ER" + i.ToString("F0"));
           
            a.Clear();
            a.Add(new int[] { 159, 200 });
            a.Add(new int[] { 206, 229 });
            a.Add(new int[] { 245, 283 });
            a.Add(new int[] { 299, 345 });
            a.Add(new int[] { 461, 510 });
            // Five pairs give 197 ER entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVnov1942.Add("ER" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 524, 571 });
            a.Add(new int[] { 583, 626 });
            a.Add(new int[] { 634, 679 });
            a.Add(new int[] { 695, 744 });
            a.Add(new int[] { 758, 791 });
            a.Add(new int[] { 804, 834 });
            a.Add(new int[] { 846, 894 });
            a.Add(new int[] { 913, 948 });
            a.Add(new int[] { 960, 998 });
            // Nine pairs give 368 ER entries, the last batch for SpitMkVnov1942.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVnov1942.Add("ER" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 105, 154 });
            a.Add(new int[] { 168, 214 });
            a.Add(new int[] { 227, 264 });
            a.Add(new int[] { 276, 318 });
            a.Add(new int[] { 335, 369 });
            // Five pairs give 208 ES entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkVdec1942.Add("ES" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 274, 300 });
            a.Add(new int[] { 316, 364 });
            a.Add(new int[] { 392, 427 });
            a.Add(new int[] { 443, 485 });
            a.Add(new int[] { 501, 528 });
            a.Add(new int[] { 557, 592 });
            a.Add(new int[] { 613, 630 });
            a.Add(new int[] { 658, 676 });
            a.Add(new int[] { 692, 716 });
            a.Add(new int[] { 740, 789 });
            a.Add(new int[] { 805, 850 });
            a.Add(new int[] { 869, 902 });
            a.Add(new int[] { 926, 967 });
            // Thirteen pairs give 440 JF entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkV1943.Add("JF" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 104, 124 });
            a.Add(new int[] { 157, 204 });
            a.Add(new int[] { 239, 275 });
            a.Add(new int[] { 312, 356 });
            a.Add(new int[] { 371, 387 });
            a.Add(new int[] { 404, 432 });
            a.Add(new int[] { 465, 500 });
            a.Add(new int[] { 527, 568 });
            a.Add(new int[] { 603, 624 });
            a.Add(new int[] { 646, 695 });
            // Ten pairs give 337 JG entries, the last batch for SpitMkV1943.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SpitMkV1943.Add("JG" + i.ToString("F0"));

            // From here on each list is cleared right before its first batch rather than at the
            // top of the method. The Clear must stay ahead of every batch that adds to its list.
            BlenheimMkI.Clear();
            a.Clear();
            a.Add(new int[] { 7033, 7182 });
            // One pair gives 149 K entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkI.Add("K" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 1097, 1546 });
            a.Add(new int[] { 4817, 4934 });
            a.Add(new int[] { 8362, 9044 });
            // Three L pairs give 449 + 117 + 682 = 1,248 entries, so BlenheimMkI ends with 1,397.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkI.Add("L" + i.ToString("F0"));
            
            BlenheimMkIV.Clear();
            a.Clear();
            a.Add(new int[] { 9170, 9482 });
            // BlenheimMkIV is fed by eight batches, L, N, P, R, T, V, Z and AE, 5,433 entries in
            // all. This L batch adds 312.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("L" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 3522, 3545 });
            a.Add(new int[] { 3551, 3575 });
            a.Add(new int[] { 3578, 3604 });
            a.Add(new int[] { 3608, 3631 });
            a.Add(new int[] { 6140, 6220 });
            a.Add(new int[] { 6223, 6242 });
            // Six pairs give 195 N entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("N" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 4825, 4927 });
            a.Add(new int[] { 6885, 6961 });
            // Two pairs give 178 P entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("P" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 2770, 3144 });
            a.Add(new int[] { 3590, 3919 });
            // Two pairs give 703 R entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("R" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 1793, 2444 });
            // One pair gives 651 T entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("T" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 5370, 6529 });
            // One pair gives 1,159 V entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("V" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 5721, 6455 });
            a.Add(new int[] { 7271, 8323 });
            a.Add(new int[] { 9533, 9978 });
            // Three pairs give 2,231 Z entries, the largest batch for BlenheimMkIV.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("Z" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 449, 453 });
            // One pair gives four entries, AE449 to AE452.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BlenheimMkIV.Add("AE" + i.ToString("F0"));

            BeaufighterMkI.Clear();
            a.Clear();
            a.Add(new int[] { 2053, 2479 });
            // One pair gives 426 R entries. BeaufighterMkI then adds 1,186 T entries, reaching
            // 1,612.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BeaufighterMkI.Add("R" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 3450, 3907 });
            a.Add(new int[] { 4623, 5352 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BeaufighterMkI.Add("T" + i.ToString("F0"));
            
            TomahawkMkII.Clear();
            a.Clear();
            a.Add(new int[] { 991, 999 });
            // One pair gives eight AH entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) TomahawkMkII.Add("AH" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 100, 209 });
            a.Add(new int[] { 242, 570 });
            // Two pairs give 437 AK entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) TomahawkMkII.Add("AK" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 370, 519 });
            // 149 AM entries, AM370 to AM518. The AM strings in the two HurrMkII lists stop at
            // AM368, so TomahawkMkII shares none of them.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) TomahawkMkII.Add("AM" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 218, 517 });
            // One pair gives 299 AN entries, so TomahawkMkII ends with 893.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) TomahawkMkII.Add("AN" + i.ToString("F0"));
            
            KittyhawkMkI.Clear();
            a.Clear();
            a.Add(new int[] { 100, 999 });
            // One pair gives 899 ET entries. KittyhawkMkI then adds 599 EV entries, reaching
            // 1,498.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) KittyhawkMkI.Add("ET" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 100, 699 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) KittyhawkMkI.Add("EV" + i.ToString("F0"));
            
            KittyhawkMkIAUS.Clear();
            a.Clear();
            a.Add(new int[] { 1, 163 });
            // The prefix ends in a hyphen and the numbers are not padded, so this yields "A29-1"
            // through "A29-162", 162 entries of varying length.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) KittyhawkMkIAUS.Add("A29-" + i.ToString("F0"));
            
            KittyhawkMkIRCAF.Clear();
            a.Clear();
            a.Add(new int[] { 720, 731 });
            // KittyhawkMkIRCAF holds bare numbers with no prefix, 720 to 730, eleven entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) KittyhawkMkIRCAF.Add(i.ToString("F0"));
            
            KittyhawkMkINZ.Clear();
            a.Clear();
            a.Add(new int[] { 3001, 3044 });
            a.Add(new int[] { 3091, 3098 });
            a.Add(new int[] { 3100, 3180 });
            // Three pairs give 130 NZ entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) KittyhawkMkINZ.Add("NZ" + i.ToString("F0"));
            // A single serial is appended directly instead of through a pair, so KittyhawkMkINZ
            // ends with 131 entries. Another lone value could be added the same way, after the
            // loop.
            KittyhawkMkINZ.Add("NZ3271");

            MartletIII.Clear();
            a.Clear();
            a.Add(new int[] { 725, 747 });
            a.Add(new int[] { 753, 761 });
            a.Add(new int[] { 824, 829 });
            // Three pairs give 35 AX entries. MartletIII then adds nine AM entries, reaching 44.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) MartletIII.Add("AX" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 954, 963 });
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) MartletIII.Add("AM" + i.ToString("F0"));

            WellingtonMkIa.Clear();
            a.Clear();
            a.Add(new int[] { 4212, 4391 });
            a.Add(new int[] { 7770, 7899 });
            // Two pairs give 308 L entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIa.Add("L" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 2735, 3019 });
            // One pair gives 284 N entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIa.Add("N" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 2699, 2703 });
            // One pair gives four R entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIa.Add("R" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 2515, 2532 });
            a.Add(new int[] { 9205, 9236 });
            // Two pairs give 48 P entries, so WellingtonMkIa ends with 644. Its P numbers end at
            // P9235, just below the P9237 start of WellingtonMkIc.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIa.Add("P" + i.ToString("F0"));

            WellingtonMkIc.Clear();
            a.Clear();
            a.Add(new int[] { 9237, 9300 });
            // WellingtonMkIc is fed by ten batches, 2,718 entries in all. This P batch adds 63.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("P" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 1000, 1049 });
            a.Add(new int[] { 1060, 1099 });
            a.Add(new int[] { 1135, 1184 });
            a.Add(new int[] { 1210, 1254 });
            a.Add(new int[] { 1265, 1299 });
            a.Add(new int[] { 1320, 1349 });
            a.Add(new int[] { 1365, 1414 });
            a.Add(new int[] { 1435, 1474 });
            a.Add(new int[] { 1490, 1539 });
            a.Add(new int[] { 1585, 1629 });
            a.Add(new int[] { 1640, 1669 });
            a.Add(new int[] { 1695, 1729 });
            a.Add(new int[] { 1757, 1806 });
            a.Add(new int[] { 3150, 3179 });
            a.Add(new int[] { 3195, 3239 });
            a.Add(new int[] { 3275, 3299 });
            // Sixteen pairs give 634 R entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("R" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 2458, 3000 });
            // One pair gives 542 T entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("T" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 5612, 5735 });
            // One pair gives 123 W entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("W" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 3160, 3221 });
            a.Add(new int[] { 9600, 9993 });
            // Two pairs give 454 X entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("X" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 411, 953 });
            // One pair gives 542 DV entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("DV" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 942, 999 });
            // One pair gives 57 HD entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("HD" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 100, 146 });
            // One pair gives 46 HE entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("HE" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 829, 921 });
            // One pair gives 92 HF entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("HF" + i.ToString("F0"));
            
            a.Clear();
            a.Add(new int[] { 364, 529 });
            // One pair gives 165 HX entries, the last batch for WellingtonMkIc.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WellingtonMkIc.Add("HX" + i.ToString("F0"));
            
            DefiantMkI.Clear();
            a.Clear();
            a.Add(new int[] { 6950, 7036 });
            // One pair gives 86 L entries, starting at L6950, just above the L6920 to L6948 run
            // given to TigerMoth below.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) DefiantMkI.Add("L" + i.ToString("F0"));

            a.Clear();
            a.Add(new int[] { 1535, 1582 });
            a.Add(new int[] { 1610, 1653 });
            a.Add(new int[] { 1671, 1773 });
            a.Add(new int[] { 1788, 1812 });
            a.Add(new int[] { 3306, 3405 });
            a.Add(new int[] { 3421, 3460 });
            a.Add(new int[] { 3477, 3520 });
            // Seven pairs give 397 N entries, so DefiantMkI ends with 483.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) DefiantMkI.Add("N" + i.ToString("F0"));
            
            GladiatorMkII.Clear();
            a.Clear();
            a.Add(new int[] { 5500, 5549 });
            a.Add(new int[] { 5565, 5594 });
            a.Add(new int[] { 5620, 5649 });
            a.Add(new int[] { 5680, 5729 });
            a.Add(new int[] { 5750, 5789 });
            a.Add(new int[] { 5810, 5859 });
            a.Add(new int[] { 5875, 5924 });
            // Seven pairs give 293 N entries, the only batch for GladiatorMkII.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) GladiatorMkII.Add("N" + i.ToString("F0"));
            
            AnsonMkI.Clear();
            a.Clear();
            a.Add(new int[] { 6152, 6325 });
            a.Add(new int[] { 8703, 8845 });
            // Two pairs give 315 K entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) AnsonMkI.Add("K" + i.ToString("F0"));
            
            TigerMoth.Clear();
            a.Clear();
            a.Add(new int[] { 6920, 6949 });
            // One pair gives 29 L entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) TigerMoth.Add("L" + i.ToString("F0"));
            
            SunderlandMkI.Clear();
            a.Clear();
            a.Add(new int[] { 4710, 4799 });
            // One pair gives 89 K entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) SunderlandMkI.Add("K" + i.ToString("F0"));
            
            WalrusMkI.Clear();
            a.Clear();
            a.Add(new int[] { 5772, 5783 });
            a.Add(new int[] { 8338, 8345 });
            a.Add(new int[] { 8537, 8564 });
            // Three pairs give 45 K entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) WalrusMkI.Add("K" + i.ToString("F0"));

            BR20Cicogna.Clear();
            a.Clear();
            a.Add(new int[] { 21801, 22650 });
            // The lists from here on hold bare numbers with no prefix. This one gets five-digit
            // strings, "21801" to "22649", 849 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) BR20Cicogna.Add(i.ToString("F0"));
            
            MC202Folgore.Clear();
            a.Clear();
            a.Add(new int[] { 7715, 7899 });
            a.Add(new int[] { 9425, 9495 });
            // Two pairs give 254 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) MC202Folgore.Add(i.ToString("F0"));
            
            G50Freccia.Clear();
            a.Clear();
            a.Add(new int[] { 3515, 5455 });
            // One pair gives 1,940 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) G50Freccia.Add(i.ToString("F0"));
            
            CR42Falco.Clear();
            a.Clear();
            a.Add(new int[] { 5510, 5709 });
            a.Add(new int[] { 6902, 6976 });
            // Two pairs give 273 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) CR42Falco.Add(i.ToString("F0"));
            
            Bf109E.Clear();
            a.Clear();
            a.Add(new int[] { 655, 745 });
            a.Add(new int[] { 810, 968 });
            a.Add(new int[] { 1074, 1674 });
            a.Add(new int[] { 1786, 2018 });
            a.Add(new int[] { 2635, 2945 });
            a.Add(new int[] { 3212, 3224 });
            a.Add(new int[] { 3239, 3532 });
            a.Add(new int[] { 3590, 3917 });
            a.Add(new int[] { 4004, 4081 });
            a.Add(new int[] { 4200, 4350 });
            a.Add(new int[] { 5028, 5570 });
            a.Add(new int[] { 5750, 5930 });
            a.Add(new int[] { 5971, 5990 });
            a.Add(new int[] { 6040, 6473 });
            a.Add(new int[] { 7675, 7999 });
            // Fifteen pairs give 3,747 bare-number entries. With no prefix, the same string can
            // sit in several of these lists at once: "5500" is in both Bf109E and Bf109F.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) Bf109E.Add(i.ToString("F0"));
            
            Bf109F.Clear();
            a.Clear();
            a.Add(new int[] { 5429, 5982 });
            a.Add(new int[] { 6474, 7674 });
            // Two pairs give 1,753 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) Bf109F.Add(i.ToString("F0"));
            
            Bf110.Clear();
            a.Clear();
            a.Add(new int[] { 2019, 2334 });
            a.Add(new int[] { 2946, 3193 });
            a.Add(new int[] { 3225, 3238 });
            a.Add(new int[] { 3533, 3589 });
            a.Add(new int[] { 4351, 4800 });
            a.Add(new int[] { 5045, 5120 });
            // Six pairs give 1,155 entries. Some interleave with Bf109E, such as 3212 to 3223 for
            // Bf109E and 3225 to 3237 here.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) Bf110.Add(i.ToString("F0"));
            
            Ju87B.Clear();
            a.Clear();
            a.Add(new int[] { 400, 560 });
            a.Add(new int[] { 5600, 5770 });
            a.Add(new int[] { 5931, 5970 });
            // Three pairs give 369 entries.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) Ju87B.Add(i.ToString("F0"));
            
            Dewo520.Clear();
            a.Clear();
            a.Add(new int[] { 15, 545 });
            // One pair gives 530 entries, "15" to "544", with no padding, so they range from two
            // to three characters.
            foreach (var serial in a) for (int i = serial[0]; i < serial[1]; i++) Dewo520.Add(i.ToString("F0"));
        }
    }
}
