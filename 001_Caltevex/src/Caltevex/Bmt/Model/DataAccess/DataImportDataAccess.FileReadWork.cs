/*
 * Builds the literal SQL text that inserts one ファイル読込ワークＤ row, and prepares ファイル読込ワークＤ objects
 * whose data fields データ001 to データ200 are all empty strings or all null. GetInsertCommand puts
 * seven leading members and then the two hundred data fields into a VALUES list matched by
 * position, and passes every text value through QuoteOrNull. Which preparer a caller starts from
 * therefore decides whether data fields it never fills reach the table as '' or as NULL. The
 * statement is only built as a string here and is not executed. The three helpers have no required
 * call order.
 */
using System;
using System.Data.SqlClient;
using Caltevex.Bmt.Model.DataAccess.Dbml.Work;

namespace Caltevex.Bmt.Model.DataAccess
{
    public partial class DataImportDataAccess : IDisposable
    {
        /// <summary>
        /// Turns one value into a SQL literal. A null reference becomes the bare keyword NULL.
        /// Anything else is converted with ToString, has each single quote doubled, and is wrapped
        /// in single quotes. Examples: it's becomes 'it''s', an empty string becomes '', and null
        /// becomes NULL. The parameter is object, so a non-string value is rendered by its own
        /// ToString. For numbers and dates that output follows the current culture, and the result
        /// is still quoted, so SQL Server has to convert the text to the column's type. The method
        /// is static because it reads no instance state.
        /// </summary>
        private static string QuoteOrNull(object value)
        {
            // The quotes are doubled before the wrapping quotes are added. In the other order the
            // wrapping quotes would be doubled as well: abc would become ''abc'' instead of 'abc'.
            // The test is on the reference only, so an empty or whitespace-only string still gives
            // a quoted literal such as '' or ' ' and never NULL. A value reaches the table as NULL
            // only when the field itself holds null, as after
            // InitializedFileReadWorkdDFactoryByNull.
            return value != null ? "'" + value.ToString().Replace("'", "''") + "'" : "NULL";
        }

        /// <summary>
        /// Returns the text of one INSERT statement for a single row; the caller decides when and
        /// how to run it. The seven leading members are formatted three ways. マッピングＮｏ, ファイル番号 and
        /// 読込順 go in without quotes, so their default text form must already be a valid bare SQL
        /// literal for their columns. 会社コード, 請求年月 and 請求番号 go through QuoteOrNull and can become
        /// NULL. 請求郡 is always wrapped in quotes by direct concatenation, so it never becomes NULL.
        /// insertedData is dereferenced for every argument, so a null argument throws
        /// NullReferenceException before any text is produced.
        /// </summary>
        private string GetInsertCommand(ファイル読込ワークＤ insertedData)
        {

            // No column list follows the table name, so SQL Server assigns values to columns by
            // position. The table must have exactly these 207 columns in this order; a different
            // count makes the insert fail. Argument index is the column position: 0 マッピングＮｏ, 1
            // 会社コード, 2 請求年月, 3 請求郡, 4 請求番号, 5 ファイル番号, 6 読込順, then データnnn at index nnn+6. For
            // example, データ050 is {56} and データ200 is {206}. With more placeholders than arguments,
            // string.Format throws FormatException at run time. Any literal brace added to this
            // template must be written as {{ or }}.
            return string.Format(@"INSERT INTO [ファイル読込ワークＤ]   
                         VALUES
                               ({0},
                                {1},
                                {2},
                                {3},
                                {4},
                                {5},
                                {6},
                                {7},
                                {8},
                                {9},
                                {10},
                                {11},
                                {12},
                                {13},
                                {14},
                                {15},
                                {16},
                                {17},
                                {18},
                                {19},
                                {20},
                                {21},
                                {22},
                                {23},
                                {24},
                                {25},
                                {26},
                                {27},
                                {28},
                                {29},
                                {30},
                                {31},
                                {32},
                                {33},
                                {34},
                                {35},
                                {36},
                                {37},
                                {38},
                                {39},
                                {40},
                                {41},
                                {42},
                                {43},
                                {44},
                                {45},
                                {46},
                                {47},
                                {48},
                                {49},
                                {50},
                                {51},
                                {52},
                                {53},
                                {54},
                                {55},
                                {56},
                                {57},
                                {58},
                                {59},
                                {60},
                                {61},
                                {62},
                                {63},
                                {64},
                                {65},
                                {66},
                                {67},
                                {68},
                                {69},
                                {70},
                                {71},
                                {72},
                                {73},
                                {74},
                                {75},
                                {76},
                                {77},
                                {78},
                                {79},
                                {80},
                                {81},
                                {82},
                                {83},
                                {84},
                                {85},
                                {86},
                                {87},
                                {88},
                                {89},
                                {90},
                                {91},
                                {92},
                                {93},
                                {94},
                                {95},
                                {96},
                                {97},
                                {98},
                                {99},
                                {100},
                                {101},
                                {102},
                                {103},
                                {104},
                                {105},
                                {106},
                                {107},
                                {108},
                                {109},
                                {110},
                                {111},
                                {112},
                                {113},
                                {114},
                                {115},
                                {116},
                                {117},
                                {118},
                                {119},
                                {120},
                                {121},
                                {122},
                                {123},
                                {124},
                                {125},
                                {126},
                                {127},
                                {128},
                                {129},
                                {130},
                                {131},
                                {132},
                                {133},
                                {134},
                                {135},
                                {136},
                                {137},
                                {138},
                                {139},
                                {140},
                                {141},
                                {142},
                                {143},
                                {144},
                                {145},
                                {146},
                                {147},
                                {148},
                                {149},
                                {150},
                                {151},
                                {152},
                                {153},
                                {154},
                                {155},
                                {156},
                                {157},
                                {158},
                                {159},
                                {160},
                                {161},
                                {162},
                                {163},
                                {164},
                                {165},
                                {166},
                                {167},
                                {168},
                                {169},
                                {170},
                                {171},
                                {172},
                                {173},
                                {174},
                                {175},
                                {176},
                                {177},
                                {178},
                                {179},
                                {180},
                                {181},
                                {182},
                                {183},
                                {184},
                                {185},
                                {186},
                                {187},
                                {188},
                                {189},
                                {190},
                                {191},
                                {192},
                                {193},
                                {194},
                                {195},
                                {196},
                                {197},
                                {198},
                                {199},
                                {200},
                                {201},
                                {202},
                                {203},
                                {204},
                                {205},
                                {206})", 
                            insertedData.マッピングＮｏ, 
                            QuoteOrNull(insertedData.会社コード),
                            QuoteOrNull(insertedData.請求年月),
                            "'" + insertedData.請求郡.ToString() + "'", 
                            QuoteOrNull(insertedData.請求番号),
                            insertedData.ファイル番号,
                            insertedData.読込順,
                            QuoteOrNull(insertedData.データ001),
                            QuoteOrNull(insertedData.データ002),
                            QuoteOrNull(insertedData.データ003),
                            QuoteOrNull(insertedData.データ004),
                            QuoteOrNull(insertedData.データ005),
                            QuoteOrNull(insertedData.データ006),
                            QuoteOrNull(insertedData.データ007),
                            QuoteOrNull(insertedData.データ008),
                            QuoteOrNull(insertedData.データ009),
                            QuoteOrNull(insertedData.データ010),
                            QuoteOrNull(insertedData.データ011),
                            QuoteOrNull(insertedData.データ012),
                            QuoteOrNull(insertedData.データ013),
                            QuoteOrNull(insertedData.データ014),
                            QuoteOrNull(insertedData.データ015),
                            QuoteOrNull(insertedData.データ016),
                            QuoteOrNull(insertedData.データ017),
                            QuoteOrNull(insertedData.データ018),
                            QuoteOrNull(insertedData.データ019),
                            QuoteOrNull(insertedData.データ020),
                            QuoteOrNull(insertedData.データ021),
                            QuoteOrNull(insertedData.データ022),
                            QuoteOrNull(insertedData.データ023),
                            QuoteOrNull(insertedData.データ024),
                            QuoteOrNull(insertedData.データ025),
                            QuoteOrNull(insertedData.データ026),
                            QuoteOrNull(insertedData.データ027),
                            QuoteOrNull(insertedData.データ028),
                            QuoteOrNull(insertedData.データ029),
                            QuoteOrNull(insertedData.データ030),
                            QuoteOrNull(insertedData.データ031),
                            QuoteOrNull(insertedData.データ032),
                            QuoteOrNull(insertedData.データ033),
                            QuoteOrNull(insertedData.データ034),
                            QuoteOrNull(insertedData.データ035),
                            QuoteOrNull(insertedData.データ036),
                            QuoteOrNull(insertedData.データ037),
                            QuoteOrNull(insertedData.データ038),
                            QuoteOrNull(insertedData.データ039),
                            QuoteOrNull(insertedData.データ040),
                            QuoteOrNull(insertedData.データ041),
                            QuoteOrNull(insertedData.データ042),
                            QuoteOrNull(insertedData.データ043),
                            QuoteOrNull(insertedData.データ044),
                            QuoteOrNull(insertedData.データ045),
                            QuoteOrNull(insertedData.データ046),
                            QuoteOrNull(insertedData.データ047),
                            QuoteOrNull(insertedData.データ048),
                            QuoteOrNull(insertedData.データ049),
                            QuoteOrNull(insertedData.データ050),
                            QuoteOrNull(insertedData.データ051),
                            QuoteOrNull(insertedData.データ052),
                            QuoteOrNull(insertedData.データ053),
                            QuoteOrNull(insertedData.データ054),
                            QuoteOrNull(insertedData.データ055),
                            QuoteOrNull(insertedData.データ056),
                            QuoteOrNull(insertedData.データ057),
                            QuoteOrNull(insertedData.データ058),
                            QuoteOrNull(insertedData.データ059),
                            QuoteOrNull(insertedData.データ060),
                            QuoteOrNull(insertedData.データ061),
                            QuoteOrNull(insertedData.データ062),
                            QuoteOrNull(insertedData.データ063),
                            QuoteOrNull(insertedData.データ064),
                            QuoteOrNull(insertedData.データ065),
                            QuoteOrNull(insertedData.データ066),
                            QuoteOrNull(insertedData.データ067),
                            QuoteOrNull(insertedData.データ068),
                            QuoteOrNull(insertedData.データ069),
                            QuoteOrNull(insertedData.データ070),
                            QuoteOrNull(insertedData.データ071),
                            QuoteOrNull(insertedData.データ072),
                            QuoteOrNull(insertedData.データ073),
                            QuoteOrNull(insertedData.データ074),
                            QuoteOrNull(insertedData.データ075),
                            QuoteOrNull(insertedData.データ076),
                            QuoteOrNull(insertedData.データ077),
                            QuoteOrNull(insertedData.データ078),
                            QuoteOrNull(insertedData.データ079),
                            QuoteOrNull(insertedData.データ080),
                            QuoteOrNull(insertedData.データ081),
                            QuoteOrNull(insertedData.データ082),
                            QuoteOrNull(insertedData.データ083),
                            QuoteOrNull(insertedData.データ084),
                            QuoteOrNull(insertedData.データ085),
                            QuoteOrNull(insertedData.データ086),
                            QuoteOrNull(insertedData.データ087),
                            QuoteOrNull(insertedData.データ088),
                            QuoteOrNull(insertedData.データ089),
                            QuoteOrNull(insertedData.データ090),
                            QuoteOrNull(insertedData.データ091),
                            QuoteOrNull(insertedData.データ092),
                            QuoteOrNull(insertedData.データ093),
                            QuoteOrNull(insertedData.データ094),
                            QuoteOrNull(insertedData.データ095),
                            QuoteOrNull(insertedData.データ096),
                            QuoteOrNull(insertedData.データ097),
                            QuoteOrNull(insertedData.データ098),
                            QuoteOrNull(insertedData.データ099),
                            QuoteOrNull(insertedData.データ100),
                            QuoteOrNull(insertedData.データ101),
                            QuoteOrNull(insertedData.データ102),
                            QuoteOrNull(insertedData.データ103),
                            QuoteOrNull(insertedData.データ104),
                            QuoteOrNull(insertedData.データ105),
                            QuoteOrNull(insertedData.データ106),
                            QuoteOrNull(insertedData.データ107),
                            QuoteOrNull(insertedData.データ108),
                            QuoteOrNull(insertedData.データ109),
                            QuoteOrNull(insertedData.データ110),
                            QuoteOrNull(insertedData.データ111),
                            QuoteOrNull(insertedData.データ112),
                            QuoteOrNull(insertedData.データ113),
                            QuoteOrNull(insertedData.データ114),
                            QuoteOrNull(insertedData.データ115),
                            QuoteOrNull(insertedData.データ116),
                            QuoteOrNull(insertedData.データ117),
                            QuoteOrNull(insertedData.データ118),
                            QuoteOrNull(insertedData.データ119),
                            QuoteOrNull(insertedData.データ120),
                            QuoteOrNull(insertedData.データ121),
                            QuoteOrNull(insertedData.データ122),
                            QuoteOrNull(insertedData.データ123),
                            QuoteOrNull(insertedData.データ124),
                            QuoteOrNull(insertedData.データ125),
                            QuoteOrNull(insertedData.データ126),
                            QuoteOrNull(insertedData.データ127),
                            QuoteOrNull(insertedData.データ128),
                            QuoteOrNull(insertedData.データ129),
                            QuoteOrNull(insertedData.データ130),
                            QuoteOrNull(insertedData.データ131),
                            QuoteOrNull(insertedData.データ132),
                            QuoteOrNull(insertedData.データ133),
                            QuoteOrNull(insertedData.データ134),
                            QuoteOrNull(insertedData.データ135),
                            QuoteOrNull(insertedData.データ136),
                            QuoteOrNull(insertedData.データ137),
                            QuoteOrNull(insertedData.データ138),
                            QuoteOrNull(insertedData.データ139),
                            QuoteOrNull(insertedData.データ140),
                            QuoteOrNull(insertedData.データ141),
                            QuoteOrNull(insertedData.データ142),
                            QuoteOrNull(insertedData.データ143),
                            QuoteOrNull(insertedData.データ144),
                            QuoteOrNull(insertedData.データ145),
                            QuoteOrNull(insertedData.データ146),
                            QuoteOrNull(insertedData.データ147),
                            QuoteOrNull(insertedData.データ148),
                            QuoteOrNull(insertedData.データ149),
                            QuoteOrNull(insertedData.データ150),
                            QuoteOrNull(insertedData.データ151),
                            QuoteOrNull(insertedData.データ152),
                            QuoteOrNull(insertedData.データ153),
                            QuoteOrNull(insertedData.データ154),
                            QuoteOrNull(insertedData.データ155),
                            QuoteOrNull(insertedData.データ156),
                            QuoteOrNull(insertedData.データ157),
                            QuoteOrNull(insertedData.データ158),
                            QuoteOrNull(insertedData.データ159),
                            QuoteOrNull(insertedData.データ160),
                            QuoteOrNull(insertedData.データ161),
                            QuoteOrNull(insertedData.データ162),
                            QuoteOrNull(insertedData.データ163),
                            QuoteOrNull(insertedData.データ164),
                            QuoteOrNull(insertedData.データ165),
                            QuoteOrNull(insertedData.データ166),
                            QuoteOrNull(insertedData.データ167),
                            QuoteOrNull(insertedData.データ168),
                            QuoteOrNull(insertedData.データ169),
                            QuoteOrNull(insertedData.データ170),
                            QuoteOrNull(insertedData.データ171),
                            QuoteOrNull(insertedData.データ172),
                            QuoteOrNull(insertedData.データ173),
                            QuoteOrNull(insertedData.データ174),
                            QuoteOrNull(insertedData.データ175),
                            QuoteOrNull(insertedData.データ176),
                            QuoteOrNull(insertedData.データ177),
                            QuoteOrNull(insertedData.データ178),
                            QuoteOrNull(insertedData.データ179),
                            QuoteOrNull(insertedData.データ180),
                            QuoteOrNull(insertedData.データ181),
                            QuoteOrNull(insertedData.データ182),
                            QuoteOrNull(insertedData.データ183),
                            QuoteOrNull(insertedData.データ184),
                            QuoteOrNull(insertedData.データ185),
                            QuoteOrNull(insertedData.データ186),
                            QuoteOrNull(insertedData.データ187),
                            QuoteOrNull(insertedData.データ188),
                            QuoteOrNull(insertedData.データ189),
                            QuoteOrNull(insertedData.データ190),
                            QuoteOrNull(insertedData.データ191),
                            QuoteOrNull(insertedData.データ192),
                            QuoteOrNull(insertedData.データ193),
                            QuoteOrNull(insertedData.データ194),
                            QuoteOrNull(insertedData.データ195),
                            QuoteOrNull(insertedData.データ196),
                            QuoteOrNull(insertedData.データ197),
                            QuoteOrNull(insertedData.データ198),
                            QuoteOrNull(insertedData.データ199),
                            QuoteOrNull(insertedData.データ200));

        }

        /// <summary>
        /// Overwrites all two hundred data fields of an existing object with empty strings, in
        /// place, and returns nothing. It does not touch マッピングＮｏ, 会社コード, 請求年月, 請求郡, 請求番号, ファイル番号 or
        /// 読込順, so the caller must set those separately. After this call, any data field left
        /// unassigned is written by GetInsertCommand as '' rather than NULL, because QuoteOrNull
        /// treats an empty string as a value. Calling it on an object that already holds data
        /// discards every data value. A null target throws NullReferenceException at the first
        /// assignment, before any field changes.
        /// </summary>
        private void InitializeData001_to_200WithEmptyString(ファイル読込ワークＤ target)
        {
            
            // Each assignment is independent of the others, so their order does not affect the
            // result. Every field ends up referring to the same empty string literal. That is
            // harmless because strings cannot be changed in place, and giving one field a new
            // value does not affect the rest.
            target.データ001 = "";
            target.データ002 = "";
            target.データ003 = "";
            target.データ004 = "";
            target.データ005 = "";
            target.データ006 = "";
            target.データ007 = "";
            target.データ008 = "";
            target.データ009 = "";
            target.データ010 = "";
            target.データ011 = "";
            target.データ012 = "";
            target.データ013 = "";
            target.データ014 = "";
            target.データ015 = "";
            target.データ016 = "";
            target.データ017 = "";
            target.データ018 = "";
            target.データ019 = "";
            target.データ020 = "";
            target.データ021 = "";
            target.データ022 = "";
            target.データ023 = "";
            target.データ024 = "";
            target.データ025 = "";
            target.データ026 = "";
            target.データ027 = "";
            target.データ028 = "";
            target.データ029 = "";
            target.データ030 = "";
            target.データ031 = "";
            target.データ032 = "";
            target.データ033 = "";
            target.データ034 = "";
            target.データ035 = "";
            target.データ036 = "";
            target.データ037 = "";
            target.データ038 = "";
            target.データ039 = "";
            target.データ040 = "";
            target.データ041 = "";
            target.データ042 = "";
            target.データ043 = "";
            target.データ044 = "";
            target.データ045 = "";
            target.データ046 = "";
            target.データ047 = "";
            target.データ048 = "";
            target.データ049 = "";
            target.データ050 = "";
            target.データ051 = "";
            target.データ052 = "";
            target.データ053 = "";
            target.データ054 = "";
            target.データ055 = "";
            target.データ056 = "";
            target.データ057 = "";
            target.データ058 = "";
            target.データ059 = "";
            target.データ060 = "";
            target.データ061 = "";
            target.データ062 = "";
            target.データ063 = "";
            target.データ064 = "";
            target.データ065 = "";
            target.データ066 = "";
            target.データ067 = "";
            target.データ068 = "";
            target.データ069 = "";
            target.データ070 = "";
            target.データ071 = "";
            target.データ072 = "";
            target.データ073 = "";
            target.データ074 = "";
            target.データ075 = "";
            target.データ076 = "";
            target.データ077 = "";
            target.データ078 = "";
            target.データ079 = "";
            target.データ080 = "";
            target.データ081 = "";
            target.データ082 = "";
            target.データ083 = "";
            target.データ084 = "";
            target.データ085 = "";
            target.データ086 = "";
            target.データ087 = "";
            target.データ088 = "";
            target.データ089 = "";
            target.データ090 = "";
            target.データ091 = "";
            target.データ092 = "";
            target.データ093 = "";
            target.データ094 = "";
            target.データ095 = "";
            target.データ096 = "";
            target.データ097 = "";
            target.データ098 = "";
            target.データ099 = "";
            target.データ100 = "";
            // Fields データ101 to データ200 keep the same three-digit naming and line up with
            // placeholders {107} to {206} in GetInsertCommand. If a field here is skipped, the
            // object keeps whatever value it had, and for a freshly constructed object that may be
            // null, which would insert NULL instead of ''.
            target.データ101 = "";
            target.データ102 = "";
            target.データ103 = "";
            target.データ104 = "";
            target.データ105 = "";
            target.データ106 = "";
            target.データ107 = "";
            target.データ108 = "";
            target.データ109 = "";
            target.データ110 = "";
            target.データ111 = "";
            target.データ112 = "";
            target.データ113 = "";
            target.データ114 = "";
            target.データ115 = "";
            target.データ116 = "";
            target.データ117 = "";
            target.データ118 = "";
            target.データ119 = "";
            target.データ120 = "";
            target.データ121 = "";
            target.データ122 = "";
            target.データ123 = "";
            target.データ124 = "";
            target.データ125 = "";
            target.データ126 = "";
            target.データ127 = "";
            target.データ128 = "";
            target.データ129 = "";
            target.データ130 = "";
            target.データ131 = "";
            target.データ132 = "";
            target.データ133 = "";
            target.データ134 = "";
            target.データ135 = "";
            target.データ136 = "";
            target.データ137 = "";
            target.データ138 = "";
            target.データ139 = "";
            target.データ140 = "";
            target.データ141 = "";
            target.データ142 = "";
            target.データ143 = "";
            target.データ144 = "";
            target.データ145 = "";
            target.データ146 = "";
            target.データ147 = "";
            target.データ148 = "";
            target.データ149 = "";
            target.データ150 = "";
            target.データ151 = "";
            target.データ152 = "";
            target.データ153 = "";
            target.データ154 = "";
            target.データ155 = "";
            target.データ156 = "";
            target.データ157 = "";
            target.データ158 = "";
            target.データ159 = "";
            target.データ160 = "";
            target.データ161 = "";
            target.データ162 = "";
            target.データ163 = "";
            target.データ164 = "";
            target.データ165 = "";
            target.データ166 = "";
            target.データ167 = "";
            target.データ168 = "";
            target.データ169 = "";
            target.データ170 = "";
            target.データ171 = "";
            target.データ172 = "";
            target.データ173 = "";
            target.データ174 = "";
            target.データ175 = "";
            target.データ176 = "";
            target.データ177 = "";
            target.データ178 = "";
            target.データ179 = "";
            target.データ180 = "";
            target.データ181 = "";
            target.データ182 = "";
            target.データ183 = "";
            target.データ184 = "";
            target.データ185 = "";
            target.データ186 = "";
            target.データ187 = "";
            target.データ188 = "";
            target.データ189 = "";
            target.データ190 = "";
            target.データ191 = "";
            target.データ192 = "";
            target.データ193 = "";
            target.データ194 = "";
            target.データ195 = "";
            target.データ196 = "";
            target.データ197 = "";
            target.データ198 = "";
            target.データ199 = "";
            // データ200 is the highest data field. It corresponds to the last placeholder {206} in
            // GetInsertCommand and to the last entry in InitializedFileReadWorkdDFactoryByNull.
            // Changing the number of data fields means editing all three methods together, and the
            // table's column list as well.
            target.データ200 = "";
        }  

        /// <summary>
        /// Creates and returns a new object whose two hundred data fields are explicitly null,
        /// rather than changing a caller's object. The seven leading members are left at whatever
        /// the parameterless constructor gives them, so the caller must assign them before building
        /// an insert. If the object is passed to GetInsertCommand as it is, every data column
        /// becomes the keyword NULL. This is the counterpart of
        /// InitializeData001_to_200WithEmptyString, which produces '' in the same columns. Each
        /// call returns a separate instance, so rows prepared from it do not share field state.
        /// </summary>
        private ファイル読込ワークＤ InitializedFileReadWorkdDFactoryByNull(){
            // An object initializer runs after the parameterless constructor. These null
            // assignments therefore override any values the constructor may give the data fields;
            // without them the new object would carry the constructor's values. The comma after
            // the last entry, データ200, is allowed by C# object initializer syntax and has no
            // effect.
            return new ファイル読込ワークＤ()
            {
                データ001 = null,
                データ002 = null,
                データ003 = null,
                データ004 = null,
                データ005 = null,
                データ006 = null,
                データ007 = null,
                データ008 = null,
                データ009 = null,
                データ010 = null,
                データ011 = null,
                データ012 = null,
                データ013 = null,
                データ014 = null,
                データ015 = null,
                データ016 = null,
                データ017 = null,
                データ018 = null,
                データ019 = null,
                データ020 = null,
                データ021 = null,
                データ022 = null,
                データ023 = null,
                データ024 = null,
                データ025 = null,
                データ026 = null,
                データ027 = null,
                データ028 = null,
                データ029 = null,
                データ030 = null,
                データ031 = null,
                データ032 = null,
                データ033 = null,
                データ034 = null,
                データ035 = null,
                データ036 = null,
                データ037 = null,
                データ038 = null,
                データ039 = null,
                データ040 = null,
                データ041 = null,
                データ042 = null,
                データ043 = null,
                データ044 = null,
                データ045 = null,
                データ046 = null,
                データ047 = null,
                データ048 = null,
                データ049 = null,
                データ050 = null,
                データ051 = null,
                データ052 = null,
                データ053 = null,
                データ054 = null,
                データ055 = null,
                データ056 = null,
                データ057 = null,
                データ058 = null,
                データ059 = null,
                データ060 = null,
                データ061 = null,
                データ062 = null,
                データ063 = null,
                データ064 = null,
                データ065 = null,
                データ066 = null,
                データ067 = null,
                データ068 = null,
                データ069 = null,
                データ070 = null,
                データ071 = null,
                データ072 = null,
                データ073 = null,
                データ074 = null,
                データ075 = null,
                データ076 = null,
                データ077 = null,
                データ078 = null,
                データ079 = null,
                データ080 = null,
                データ081 = null,
                データ082 = null,
                データ083 = null,
                データ084 = null,
                データ085 = null,
                データ086 = null,
                データ087 = null,
                データ088 = null,
                データ089 = null,
                データ090 = null,
                データ091 = null,
                データ092 = null,
                データ093 = null,
                データ094 = null,
                データ095 = null,
                データ096 = null,
                データ097 = null,
                データ098 = null,
                データ099 = null,
                データ100 = null,
                データ101 = null,
                データ102 = null,
                データ103 = null,
                データ104 = null,
                データ105 = null,
                データ106 = null,
                データ107 = null,
                データ108 = null,
                データ109 = null,
                データ110 = null,
                データ111 = null,
                データ112 = null,
                データ113 = null,
                データ114 = null,
                データ115 = null,
                データ116 = null,
                データ117 = null,
                データ118 = null,
                データ119 = null,
                データ120 = null,
                データ121 = null,
                データ122 = null,
                データ123 = null,
                データ124 = null,
                データ125 = null,
                データ126 = null,
                データ127 = null,
                データ128 = null,
                データ129 = null,
                データ130 = null,
                データ131 = null,
                データ132 = null,
                データ133 = null,
                データ134 = null,
                データ135 = null,
                データ136 = null,
                データ137 = null,
                データ138 = null,
                データ139 = null,
                データ140 = null,
                データ141 = null,
                データ142 = null,
                データ143 = null,
                データ144 = null,
                データ145 = null,
                データ146 = null,
                データ147 = null,
                データ148 = null,
                データ149 = null,
                データ150 = null,
                データ151 = null,
                データ152 = null,
                データ153 = null,
                データ154 = null,
                データ155 = null,
                データ156 = null,
                データ157 = null,
                データ158 = null,
                データ159 = null,
                データ160 = null,
                データ161 = null,
                データ162 = null,
                データ163 = null,
                データ164 = null,
                データ165 = null,
                データ166 = null,
                データ167 = null,
                データ168 = null,
                データ169 = null,
                データ170 = null,
                データ171 = null,
                データ172 = null,
                データ173 = null,
                データ174 = null,
                データ175 = null,
                データ176 = null,
                データ177 = null,
                データ178 = null,
                データ179 = null,
                データ180 = null,
                データ181 = null,
                データ182 = null,
                データ183 = null,
                データ184 = null,
                データ185 = null,
                データ186 = null,
                データ187 = null,
                データ188 = null,
                データ189 = null,
                データ190 = null,
                データ191 = null,
                データ192 = null,
                データ193 = null,
                データ194 = null,
                データ195 = null,
                データ196 = null,
                データ197 = null,
                データ198 = null,
                データ199 = null,
                データ200 = null,
            };
        }
    }
    
}
