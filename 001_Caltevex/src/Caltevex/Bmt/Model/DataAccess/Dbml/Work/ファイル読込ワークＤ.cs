/*
 * Maps rows of table NEBLT.ファイル読込ワークＤ to LINQ to SQL entity objects: seven key columns form a
 * composite primary key, and 200 optional text columns follow. When LINQ to SQL loads a row, it
 * fills the private fields named in each ColumnAttribute Storage directly. Code that sets a public
 * property runs that property's setter instead. Each setter acts only when the value differs: it
 * calls the Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged with
 * the property name, then calls the Changed hook. Warning 1591, for missing XML comments, is
 * switched off for this class.
 */
#pragma warning disable 1591

namespace Caltevex.Bmt.Model.DataAccess.Dbml.Work
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NEBLT.ファイル読込ワークＤ")]
	public partial class ファイル読込ワークＤ : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One static PropertyChangingEventArgs is shared by every instance and passed on every
		/// PropertyChanging raise, so no allocation happens per change. Its property name is empty,
		/// so a PropertyChanging handler learns only that this object is about to change, not which
		/// column. PropertyChanged, by contrast, carries the name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field of the first key column, Decimal(3,0). It is 0 on a new object. LINQ to
		/// SQL writes loaded values straight into it through the Storage setting, so loading a row
		/// never runs the hooks or raises the events.
		/// </summary>
		private decimal _マッピングＮｏ;
		
		/// <summary>
		/// Backing field for a Char(16) key column. It is null on a new object and needs a value
		/// before insert, because the column is NOT NULL. Values read back from a fixed-width
		/// column are padded with trailing spaces to 16 characters.
		/// </summary>
		private string _会社コード;
		
		/// <summary>
		/// Backing field for the six-character Char(6) key column; null until assigned on a new
		/// object.
		/// </summary>
		private string _請求年月;
		
		/// <summary>
		/// Backing field for the one-character key column. As a char value type it starts as '\0',
		/// not null, so an object whose key was never set still holds a value that would be sent as
		/// this column.
		/// </summary>
		private char _請求郡;
		
		/// <summary>
		/// Backing field for the second Char(16) key column. It starts as null and follows the same
		/// padding on read as _会社コード.
		/// </summary>
		private string _請求番号;
		
		/// <summary>
		/// Backing field for a Decimal(10,0) key column; 0 on a new object.
		/// </summary>
		private decimal _ファイル番号;
		
		/// <summary>
		/// Backing field for the last of the seven key columns. Two rows that agree on the other
		/// six key values must differ here, since only all seven together make a row unique.
		/// </summary>
		private decimal _読込順;
		
		/// <summary>
		/// Backing field of the one data column declared wider than the rest: VarChar(512). It
		/// stays null until assigned, and null is stored as SQL NULL because no data column is
		/// marked NOT NULL.
		/// </summary>
		private string _データ001;
		
		/// <summary>
		/// From this field through _データ200, each data field backs a nullable VarChar(50) column and
		/// starts as null.
		/// </summary>
		private string _データ002;
		
		private string _データ003;
		
		private string _データ004;
		
		private string _データ005;
		
		private string _データ006;
		
		private string _データ007;
		
		private string _データ008;
		
		private string _データ009;
		
		private string _データ010;
		
		private string _データ011;
		
		private string _データ012;
		
		private string _データ013;
		
		private string _データ014;
		
		private string _データ015;
		
		private string _データ016;
		
		private string _データ017;
		
		private string _データ018;
		
		private string _データ019;
		
		private string _データ020;
		
		private string _データ021;
		
		private string _データ022;
		
		private string _データ023;
		
		private string _データ024;
		
		private string _データ025;
		
		private string _データ026;
		
		private string _データ027;
		
		private string _データ028;
		
		private string _データ029;
		
		private string _データ030;
		
		private string _データ031;
		
		private string _データ032;
		
		private string _データ033;
		
		private string _データ034;
		
		private string _データ035;
		
		private string _データ036;
		
		private string _データ037;
		
		private string _データ038;
		
		private string _データ039;
		
		private string _データ040;
		
		private string _データ041;
		
		private string _データ042;
		
		private string _データ043;
		
		private string _データ044;
		
		private string _データ045;
		
		private string _データ046;
		
		private string _データ047;
		
		private string _データ048;
		
		private string _データ049;
		
		private string _データ050;
		
		private string _データ051;
		
		private string _データ052;
		
		private string _データ053;
		
		private string _データ054;
		
		private string _データ055;
		
		private string _データ056;
		
		private string _データ057;
		
		private string _データ058;
		
		private string _データ059;
		
		private string _データ060;
		
		private string _データ061;
		
		private string _データ062;
		
		private string _データ063;
		
		private string _データ064;
		
		private string _データ065;
		
		private string _データ066;
		
		private string _データ067;
		
		private string _データ068;
		
		private string _データ069;
		
		private string _データ070;
		
		private string _データ071;
		
		private string _データ072;
		
		private string _データ073;
		
		private string _データ074;
		
		private string _データ075;
		
		private string _データ076;
		
		private string _データ077;
		
		private string _データ078;
		
		private string _データ079;
		
		private string _データ080;
		
		private string _データ081;
		
		private string _データ082;
		
		private string _データ083;
		
		private string _データ084;
		
		private string _データ085;
		
		private string _データ086;
		
		private string _データ087;
		
		private string _データ088;
		
		private string _データ089;
		
		private string _データ090;
		
		private string _データ091;
		
		private string _データ092;
		
		private string _データ093;
		
		private string _データ094;
		
		private string _データ095;
		
		private string _データ096;
		
		private string _データ097;
		
		private string _データ098;
		
		private string _データ099;
		
		private string _データ100;
		
		private string _データ101;
		
		private string _データ102;
		
		private string _データ103;
		
		private string _データ104;
		
		private string _データ105;
		
		private string _データ106;
		
		private string _データ107;
		
		private string _データ108;
		
		private string _データ109;
		
		private string _データ110;
		
		private string _データ111;
		
		private string _データ112;
		
		private string _データ113;
		
		private string _データ114;
		
		private string _データ115;
		
		private string _データ116;
		
		private string _データ117;
		
		private string _データ118;
		
		private string _データ119;
		
		private string _データ120;
		
		private string _データ121;
		
		private string _データ122;
		
		private string _データ123;
		
		private string _データ124;
		
		private string _データ125;
		
		private string _データ126;
		
		private string _データ127;
		
		private string _データ128;
		
		private string _データ129;
		
		private string _データ130;
		
		private string _データ131;
		
		private string _データ132;
		
		private string _データ133;
		
		private string _データ134;
		
		private string _データ135;
		
		private string _データ136;
		
		private string _データ137;
		
		private string _データ138;
		
		private string _データ139;
		
		private string _データ140;
		
		private string _データ141;
		
		private string _データ142;
		
		private string _データ143;
		
		private string _データ144;
		
		private string _データ145;
		
		private string _データ146;
		
		private string _データ147;
		
		private string _データ148;
		
		private string _データ149;
		
		private string _データ150;
		
		private string _データ151;
		
		private string _データ152;
		
		private string _データ153;
		
		private string _データ154;
		
		private string _データ155;
		
		private string _データ156;
		
		private string _データ157;
		
		private string _データ158;
		
		private string _データ159;
		
		private string _データ160;
		
		private string _データ161;
		
		private string _データ162;
		
		private string _データ163;
		
		private string _データ164;
		
		private string _データ165;
		
		private string _データ166;
		
		private string _データ167;
		
		private string _データ168;
		
		private string _データ169;
		
		private string _データ170;
		
		private string _データ171;
		
		private string _データ172;
		
		private string _データ173;
		
		private string _データ174;
		
		private string _データ175;
		
		private string _データ176;
		
		private string _データ177;
		
		private string _データ178;
		
		private string _データ179;
		
		private string _データ180;
		
		private string _データ181;
		
		private string _データ182;
		
		private string _データ183;
		
		private string _データ184;
		
		private string _データ185;
		
		private string _データ186;
		
		private string _データ187;
		
		private string _データ188;
		
		private string _データ189;
		
		private string _データ190;
		
		private string _データ191;
		
		private string _データ192;
		
		private string _データ193;
		
		private string _データ194;
		
		private string _データ195;
		
		private string _データ196;
		
		private string _データ197;
		
		private string _データ198;
		
		private string _データ199;
		
		/// <summary>
		/// Last data field. Adding another column means adding a field like this, a
		/// Changing/Changed hook pair and a mapped property, all three named consistently.
		/// </summary>
		private string _データ200;
		
    	#region 拡張可能メソッド定義
    /// <summary>
    /// Called from the constructor. Under C# rules, a partial method that no other part of the
    /// class implements is removed together with every call to it. So these hooks cost nothing
    /// until some part implements them.
    /// </summary>
    partial void OnCreated();
    /// <summary>
    /// Runs before any event and before the field changes, while the property still returns the old
    /// value. The value parameter is passed by value, so an implementation can inspect it or throw
    /// to stop the assignment, but cannot substitute another value. A throw leaves the field and
    /// all listeners untouched.
    /// </summary>
    partial void OnマッピングＮｏChanging(decimal value);
    /// <summary>
    /// Runs last, after PropertyChanged handlers have run, when the property already returns the
    /// new value.
    /// </summary>
    partial void OnマッピングＮｏChanged();
    /// <summary>
    /// Receives the text exactly as assigned, including trailing spaces or null. The setter has
    /// already found it ordinally different before this call, so any trimmed or padded comparison
    /// has to happen inside the implementation.
    /// </summary>
    partial void On会社コードChanging(string value);
    partial void On会社コードChanged();
    partial void On請求年月Changing(string value);
    partial void On請求年月Changed();
    /// <summary>
    /// Receives a char, which is never null; detecting an unset value would mean comparing with
    /// '\0'.
    /// </summary>
    partial void On請求郡Changing(char value);
    partial void On請求郡Changed();
    partial void On請求番号Changing(string value);
    partial void On請求番号Changed();
    /// <summary>
    /// Receives the new key number before it is stored. The setter has already checked numeric
    /// inequality, so 7m replacing 7.00m never reaches this hook.
    /// </summary>
    partial void Onファイル番号Changing(decimal value);
    partial void Onファイル番号Changed();
    partial void On読込順Changing(decimal value);
    partial void On読込順Changed();
    /// <summary>
    /// Each data column has its own Changing/Changed pair named after its property. Implementing
    /// one affects only that column's setter and nothing else.
    /// </summary>
    partial void Onデータ001Changing(string value);
    partial void Onデータ001Changed();
    partial void Onデータ002Changing(string value);
    partial void Onデータ002Changed();
    partial void Onデータ003Changing(string value);
    partial void Onデータ003Changed();
    partial void Onデータ004Changing(string value);
    partial void Onデータ004Changed();
    partial void Onデータ005Changing(string value);
    partial void Onデータ005Changed();
    partial void Onデータ006Changing(string value);
    partial void Onデータ006Changed();
    partial void Onデータ007Changing(string value);
    partial void Onデータ007Changed();
    partial void Onデータ008Changing(string value);
    partial void Onデータ008Changed();
    partial void Onデータ009Changing(string value);
    partial void Onデータ009Changed();
    partial void Onデータ010Changing(string value);
    partial void Onデータ010Changed();
    partial void Onデータ011Changing(string value);
    partial void Onデータ011Changed();
    partial void Onデータ012Changing(string value);
    partial void Onデータ012Changed();
    partial void Onデータ013Changing(string value);
    partial void Onデータ013Changed();
    partial void Onデータ014Changing(string value);
    partial void Onデータ014Changed();
    partial void Onデータ015Changing(string value);
    partial void Onデータ015Changed();
    partial void Onデータ016Changing(string value);
    partial void Onデータ016Changed();
    partial void Onデータ017Changing(string value);
    partial void Onデータ017Changed();
    partial void Onデータ018Changing(string value);
    partial void Onデータ018Changed();
    partial void Onデータ019Changing(string value);
    partial void Onデータ019Changed();
    partial void Onデータ020Changing(string value);
    partial void Onデータ020Changed();
    partial void Onデータ021Changing(string value);
    partial void Onデータ021Changed();
    partial void Onデータ022Changing(string value);
    partial void Onデータ022Changed();
    partial void Onデータ023Changing(string value);
    partial void Onデータ023Changed();
    partial void Onデータ024Changing(string value);
    partial void Onデータ024Changed();
    partial void Onデータ025Changing(string value);
    partial void Onデータ025Changed();
    partial void Onデータ026Changing(string value);
    partial void Onデータ026Changed();
    partial void Onデータ027Changing(string value);
    partial void Onデータ027Changed();
    partial void Onデータ028Changing(string value);
    partial void Onデータ028Changed();
    partial void Onデータ029Changing(string value);
    partial void Onデータ029Changed();
    partial void Onデータ030Changing(string value);
    partial void Onデータ030Changed();
    partial void Onデータ031Changing(string value);
    partial void Onデータ031Changed();
    partial void Onデータ032Changing(string value);
    partial void Onデータ032Changed();
    partial void Onデータ033Changing(string value);
    partial void Onデータ033Changed();
    partial void Onデータ034Changing(string value);
    partial void Onデータ034Changed();
    partial void Onデータ035Changing(string value);
    partial void Onデータ035Changed();
    partial void Onデータ036Changing(string value);
    partial void Onデータ036Changed();
    partial void Onデータ037Changing(string value);
    partial void Onデータ037Changed();
    partial void Onデータ038Changing(string value);
    partial void Onデータ038Changed();
    partial void Onデータ039Changing(string value);
    partial void Onデータ039Changed();
    partial void Onデータ040Changing(string value);
    partial void Onデータ040Changed();
    partial void Onデータ041Changing(string value);
    partial void Onデータ041Changed();
    partial void Onデータ042Changing(string value);
    partial void Onデータ042Changed();
    partial void Onデータ043Changing(string value);
    partial void Onデータ043Changed();
    partial void Onデータ044Changing(string value);
    partial void Onデータ044Changed();
    partial void Onデータ045Changing(string value);
    partial void Onデータ045Changed();
    partial void Onデータ046Changing(string value);
    partial void Onデータ046Changed();
    partial void Onデータ047Changing(string value);
    partial void Onデータ047Changed();
    partial void Onデータ048Changing(string value);
    partial void Onデータ048Changed();
    partial void Onデータ049Changing(string value);
    partial void Onデータ049Changed();
    partial void Onデータ050Changing(string value);
    partial void Onデータ050Changed();
    partial void Onデータ051Changing(string value);
    partial void Onデータ051Changed();
    partial void Onデータ052Changing(string value);
    partial void Onデータ052Changed();
    partial void Onデータ053Changing(string value);
    partial void Onデータ053Changed();
    partial void Onデータ054Changing(string value);
    partial void Onデータ054Changed();
    partial void Onデータ055Changing(string value);
    partial void Onデータ055Changed();
    partial void Onデータ056Changing(string value);
    partial void Onデータ056Changed();
    partial void Onデータ057Changing(string value);
    partial void Onデータ057Changed();
    partial void Onデータ058Changing(string value);
    partial void Onデータ058Changed();
    partial void Onデータ059Changing(string value);
    partial void Onデータ059Changed();
    partial void Onデータ060Changing(string value);
    partial void Onデータ060Changed();
    partial void Onデータ061Changing(string value);
    partial void Onデータ061Changed();
    partial void Onデータ062Changing(string value);
    partial void Onデータ062Changed();
    partial void Onデータ063Changing(string value);
    partial void Onデータ063Changed();
    partial void Onデータ064Changing(string value);
    partial void Onデータ064Changed();
    partial void Onデータ065Changing(string value);
    partial void Onデータ065Changed();
    partial void Onデータ066Changing(string value);
    partial void Onデータ066Changed();
    partial void Onデータ067Changing(string value);
    partial void Onデータ067Changed();
    partial void Onデータ068Changing(string value);
    partial void Onデータ068Changed();
    partial void Onデータ069Changing(string value);
    partial void Onデータ069Changed();
    partial void Onデータ070Changing(string value);
    partial void Onデータ070Changed();
    partial void Onデータ071Changing(string value);
    partial void Onデータ071Changed();
    partial void Onデータ072Changing(string value);
    partial void Onデータ072Changed();
    partial void Onデータ073Changing(string value);
    partial void Onデータ073Changed();
    partial void Onデータ074Changing(string value);
    partial void Onデータ074Changed();
    partial void Onデータ075Changing(string value);
    partial void Onデータ075Changed();
    partial void Onデータ076Changing(string value);
    partial void Onデータ076Changed();
    partial void Onデータ077Changing(string value);
    partial void Onデータ077Changed();
    partial void Onデータ078Changing(string value);
    partial void Onデータ078Changed();
    partial void Onデータ079Changing(string value);
    partial void Onデータ079Changed();
    partial void Onデータ080Changing(string value);
    partial void Onデータ080Changed();
    partial void Onデータ081Changing(string value);
    partial void Onデータ081Changed();
    partial void Onデータ082Changing(string value);
    partial void Onデータ082Changed();
    partial void Onデータ083Changing(string value);
    partial void Onデータ083Changed();
    partial void Onデータ084Changing(string value);
    partial void Onデータ084Changed();
    partial void Onデータ085Changing(string value);
    partial void Onデータ085Changed();
    partial void Onデータ086Changing(string value);
    partial void Onデータ086Changed();
    partial void Onデータ087Changing(string value);
    partial void Onデータ087Changed();
    partial void Onデータ088Changing(string value);
    partial void Onデータ088Changed();
    partial void Onデータ089Changing(string value);
    partial void Onデータ089Changed();
    partial void Onデータ090Changing(string value);
    partial void Onデータ090Changed();
    partial void Onデータ091Changing(string value);
    partial void Onデータ091Changed();
    partial void Onデータ092Changing(string value);
    partial void Onデータ092Changed();
    partial void Onデータ093Changing(string value);
    partial void Onデータ093Changed();
    partial void Onデータ094Changing(string value);
    partial void Onデータ094Changed();
    partial void Onデータ095Changing(string value);
    partial void Onデータ095Changed();
    partial void Onデータ096Changing(string value);
    partial void Onデータ096Changed();
    partial void Onデータ097Changing(string value);
    partial void Onデータ097Changed();
    partial void Onデータ098Changing(string value);
    partial void Onデータ098Changed();
    partial void Onデータ099Changing(string value);
    partial void Onデータ099Changed();
    partial void Onデータ100Changing(string value);
    partial void Onデータ100Changed();
    partial void Onデータ101Changing(string value);
    partial void Onデータ101Changed();
    partial void Onデータ102Changing(string value);
    partial void Onデータ102Changed();
    partial void Onデータ103Changing(string value);
    partial void Onデータ103Changed();
    partial void Onデータ104Changing(string value);
    partial void Onデータ104Changed();
    partial void Onデータ105Changing(string value);
    partial void Onデータ105Changed();
    partial void Onデータ106Changing(string value);
    partial void Onデータ106Changed();
    partial void Onデータ107Changing(string value);
    partial void Onデータ107Changed();
    partial void Onデータ108Changing(string value);
    partial void Onデータ108Changed();
    partial void Onデータ109Changing(string value);
    partial void Onデータ109Changed();
    partial void Onデータ110Changing(string value);
    partial void Onデータ110Changed();
    partial void Onデータ111Changing(string value);
    partial void Onデータ111Changed();
    partial void Onデータ112Changing(string value);
    partial void Onデータ112Changed();
    partial void Onデータ113Changing(string value);
    partial void Onデータ113Changed();
    partial void Onデータ114Changing(string value);
    partial void Onデータ114Changed();
    partial void Onデータ115Changing(string value);
    partial void Onデータ115Changed();
    partial void Onデータ116Changing(string value);
    partial void Onデータ116Changed();
    partial void Onデータ117Changing(string value);
    partial void Onデータ117Changed();
    partial void Onデータ118Changing(string value);
    partial void Onデータ118Changed();
    partial void Onデータ119Changing(string value);
    partial void Onデータ119Changed();
    partial void Onデータ120Changing(string value);
    partial void Onデータ120Changed();
    partial void Onデータ121Changing(string value);
    partial void Onデータ121Changed();
    partial void Onデータ122Changing(string value);
    partial void Onデータ122Changed();
    partial void Onデータ123Changing(string value);
    partial void Onデータ123Changed();
    partial void Onデータ124Changing(string value);
    partial void Onデータ124Changed();
    partial void Onデータ125Changing(string value);
    partial void Onデータ125Changed();
    partial void Onデータ126Changing(string value);
    partial void Onデータ126Changed();
    partial void Onデータ127Changing(string value);
    partial void Onデータ127Changed();
    partial void Onデータ128Changing(string value);
    partial void Onデータ128Changed();
    partial void Onデータ129Changing(string value);
    partial void Onデータ129Changed();
    partial void Onデータ130Changing(string value);
    partial void Onデータ130Changed();
    partial void Onデータ131Changing(string value);
    partial void Onデータ131Changed();
    partial void Onデータ132Changing(string value);
    partial void Onデータ132Changed();
    partial void Onデータ133Changing(string value);
    partial void Onデータ133Changed();
    partial void Onデータ134Changing(string value);
    partial void Onデータ134Changed();
    partial void Onデータ135Changing(string value);
    partial void Onデータ135Changed();
    partial void Onデータ136Changing(string value);
    partial void Onデータ136Changed();
    partial void Onデータ137Changing(string value);
    partial void Onデータ137Changed();
    partial void Onデータ138Changing(string value);
    partial void Onデータ138Changed();
    partial void Onデータ139Changing(string value);
    partial void Onデータ139Changed();
    partial void Onデータ140Changing(string value);
    partial void Onデータ140Changed();
    partial void Onデータ141Changing(string value);
    partial void Onデータ141Changed();
    partial void Onデータ142Changing(string value);
    partial void Onデータ142Changed();
    partial void Onデータ143Changing(string value);
    partial void Onデータ143Changed();
    partial void Onデータ144Changing(string value);
    partial void Onデータ144Changed();
    partial void Onデータ145Changing(string value);
    partial void Onデータ145Changed();
    partial void Onデータ146Changing(string value);
    partial void Onデータ146Changed();
    partial void Onデータ147Changing(string value);
    partial void Onデータ147Changed();
    partial void Onデータ148Changing(string value);
    partial void Onデータ148Changed();
    partial void Onデータ149Changing(string value);
    partial void Onデータ149Changed();
    partial void Onデータ150Changing(string value);
    partial void Onデータ150Changed();
    partial void Onデータ151Changing(string value);
    partial void Onデータ151Changed();
    partial void Onデータ152Changing(string value);
    partial void Onデータ152Changed();
    partial void Onデータ153Changing(string value);
    partial void Onデータ153Changed();
    partial void Onデータ154Changing(string value);
    partial void Onデータ154Changed();
    partial void Onデータ155Changing(string value);
    partial void Onデータ155Changed();
    partial void Onデータ156Changing(string value);
    partial void Onデータ156Changed();
    partial void Onデータ157Changing(string value);
    partial void Onデータ157Changed();
    partial void Onデータ158Changing(string value);
    partial void Onデータ158Changed();
    partial void Onデータ159Changing(string value);
    partial void Onデータ159Changed();
    partial void Onデータ160Changing(string value);
    partial void Onデータ160Changed();
    partial void Onデータ161Changing(string value);
    partial void Onデータ161Changed();
    partial void Onデータ162Changing(string value);
    partial void Onデータ162Changed();
    partial void Onデータ163Changing(string value);
    partial void Onデータ163Changed();
    partial void Onデータ164Changing(string value);
    partial void Onデータ164Changed();
    partial void Onデータ165Changing(string value);
    partial void Onデータ165Changed();
    partial void Onデータ166Changing(string value);
    partial void Onデータ166Changed();
    partial void Onデータ167Changing(string value);
    partial void Onデータ167Changed();
    partial void Onデータ168Changing(string value);
    partial void Onデータ168Changed();
    partial void Onデータ169Changing(string value);
    partial void Onデータ169Changed();
    partial void Onデータ170Changing(string value);
    partial void Onデータ170Changed();
    partial void Onデータ171Changing(string value);
    partial void Onデータ171Changed();
    partial void Onデータ172Changing(string value);
    partial void Onデータ172Changed();
    partial void Onデータ173Changing(string value);
    partial void Onデータ173Changed();
    partial void Onデータ174Changing(string value);
    partial void Onデータ174Changed();
    partial void Onデータ175Changing(string value);
    partial void Onデータ175Changed();
    partial void Onデータ176Changing(string value);
    partial void Onデータ176Changed();
    partial void Onデータ177Changing(string value);
    partial void Onデータ177Changed();
    partial void Onデータ178Changing(string value);
    partial void Onデータ178Changed();
    partial void Onデータ179Changing(string value);
    partial void Onデータ179Changed();
    partial void Onデータ180Changing(string value);
    partial void Onデータ180Changed();
    partial void Onデータ181Changing(string value);
    partial void Onデータ181Changed();
    partial void Onデータ182Changing(string value);
    partial void Onデータ182Changed();
    partial void Onデータ183Changing(string value);
    partial void Onデータ183Changed();
    partial void Onデータ184Changing(string value);
    partial void Onデータ184Changed();
    partial void Onデータ185Changing(string value);
    partial void Onデータ185Changed();
    partial void Onデータ186Changing(string value);
    partial void Onデータ186Changed();
    partial void Onデータ187Changing(string value);
    partial void Onデータ187Changed();
    partial void Onデータ188Changing(string value);
    partial void Onデータ188Changed();
    partial void Onデータ189Changing(string value);
    partial void Onデータ189Changed();
    partial void Onデータ190Changing(string value);
    partial void Onデータ190Changed();
    partial void Onデータ191Changing(string value);
    partial void Onデータ191Changed();
    partial void Onデータ192Changing(string value);
    partial void Onデータ192Changed();
    partial void Onデータ193Changing(string value);
    partial void Onデータ193Changed();
    partial void Onデータ194Changing(string value);
    partial void Onデータ194Changed();
    partial void Onデータ195Changing(string value);
    partial void Onデータ195Changed();
    partial void Onデータ196Changing(string value);
    partial void Onデータ196Changed();
    partial void Onデータ197Changing(string value);
    partial void Onデータ197Changed();
    partial void Onデータ198Changing(string value);
    partial void Onデータ198Changed();
    partial void Onデータ199Changing(string value);
    partial void Onデータ199Changed();
    partial void Onデータ200Changing(string value);
    partial void Onデータ200Changed();
    	#endregion
		/// <summary>
		/// Leaves every field at its default and calls only OnCreated: 0 for the four decimal keys,
		/// '\0' for 請求郡, and null for all strings. LINQ to SQL also runs this parameterless
		/// constructor when it materializes a row, before writing the fields. So OnCreated sees an
		/// empty object whether the instance is new or loaded.
		/// </summary>
		public ファイル読込ワークＤ()
		{
			// No setter runs here, so no events fire during construction. OnCreated is therefore
			// the place to assign defaults that should not be reported as changes to listeners
			// attached later.
			OnCreated();
		}
		
		/// <summary>
		/// IsPrimaryKey on this and the next six properties builds a seven-column composite key.
		/// LINQ to SQL uses it to identify objects in a DataContext's identity cache, so loading a
		/// row with equal key values twice returns the same object. Decimal(3,0) holds whole
		/// numbers from -999 to 999; the setter does not check that range.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_マッピングＮｏ", DbType="Decimal(3,0) NOT NULL", IsPrimaryKey=true)]
		public decimal マッピングＮｏ
		{
			get
			{
				return this._マッピングＮｏ;
			}
			set
			{
				// Decimal comparison is numeric, so setting 5.0m when 5m is stored counts as
				// equal: no hook and no event runs. A numerically different value, say 5 replaced
				// by 6, goes through all five steps below.
				if ((this._マッピングＮｏ != value))
				{
					// The hook comes first, so an implementation that throws stops the change
					// before PropertyChanging is raised or the field is touched.
					this.OnマッピングＮｏChanging(value);
					// PropertyChanging must be raised while the field still holds the old value. A
					// change tracker listening to it can record the original state at this point,
					// and that chance would be lost if the assignment came first.
					this.SendPropertyChanging();
					// This is the only statement that changes state. Between it and the next call,
					// the object already holds the new value but no PropertyChanged has been sent.
					this._マッピングＮｏ = value;
					// The name is a literal and must match the property name exactly, or listeners
					// keyed by name will miss the change. Renaming the property therefore means
					// changing this string too.
					this.SendPropertyChanged("マッピングＮｏ");
					// The Changed hook runs after the PropertyChanged handlers. Anything it does,
					// including setting other properties, comes after listeners were told about
					// this one.
					this.OnマッピングＮｏChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false is written out for this string key because a string member otherwise
		/// counts as nullable. The decimal and char keys need no such flag because they are value
		/// types. Char(16) is fixed width.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_会社コード", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 会社コード
		{
			get
			{
				return this._会社コード;
			}
			set
			{
				// String != compares content ordinally and treats two nulls as equal. A value
				// loaded from Char(16) carries trailing spaces, for example "ABC" plus 13 spaces.
				// Assigning "ABC" to it therefore counts as different and runs the full change
				// sequence, although the column would store the same padded text again.
				if ((this._会社コード != value))
				{
					this.On会社コードChanging(value);
					// Same order as for マッピングＮｏ: handlers of PropertyChanging still read the old
					// text from 会社コード at this point.
					this.SendPropertyChanging();
					this._会社コード = value;
					this.SendPropertyChanged("会社コード");
					this.On会社コードChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(6) key of fixed width six. The setter does not check length, and a shorter string
		/// reads back padded with spaces after a round trip through the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求年月", DbType="Char(6) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求年月
		{
			get
			{
				return this._請求年月;
			}
			set
			{
				// Setting the same six characters again does nothing. Null to any text, or text to
				// null, counts as a change and raises both events.
				if ((this._請求年月 != value))
				{
					this.On請求年月Changing(value);
					this.SendPropertyChanging();
					this._請求年月 = value;
					this.SendPropertyChanged("請求年月");
					this.On請求年月Changed();
				}
			}
		}
		
		/// <summary>
		/// A C# char mapped to Char(1), so the value is exactly one character and never null. No
		/// CanBeNull is needed because char is a value type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求郡", DbType="Char(1) NOT NULL", IsPrimaryKey=true)]
		public char 請求郡
		{
			get
			{
				return this._請求郡;
			}
			set
			{
				// Chars compare by UTF-16 code unit, so 'a' replacing 'A' is a change and raises
				// both events, while assigning the same character again does nothing.
				if ((this._請求郡 != value))
				{
					this.On請求郡Changing(value);
					this.SendPropertyChanging();
					this._請求郡 = value;
					this.SendPropertyChanged("請求郡");
					this.On請求郡Changed();
				}
			}
		}
		
		/// <summary>
		/// Fifth key column, with the same non-null Char(16) mapping and trailing-space behaviour
		/// as 会社コード.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_請求番号", DbType="Char(16) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string 請求番号
		{
			get
			{
				return this._請求番号;
			}
			set
			{
				// Trailing spaces matter in this comparison: "X" and "X " are different values
				// here, so trimming a loaded value and writing it back reports a change.
				if ((this._請求番号 != value))
				{
					this.On請求番号Changing(value);
					this.SendPropertyChanging();
					this._請求番号 = value;
					this.SendPropertyChanged("請求番号");
					this.On請求番号Changed();
				}
			}
		}
		
		/// <summary>
		/// Decimal(10,0) holds whole numbers of up to ten digits, so up to 9,999,999,999. That
		/// exceeds int's 2,147,483,647, so casting a large value of this property to int would
		/// overflow. The setter does not check the range.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ファイル番号", DbType="Decimal(10,0) NOT NULL", IsPrimaryKey=true)]
		public decimal ファイル番号
		{
			get
			{
				return this._ファイル番号;
			}
			set
			{
				// Numeric comparison again: 10m and 10.00m are equal, so assigning either when the
				// other is stored raises nothing.
				if ((this._ファイル番号 != value))
				{
					this.Onファイル番号Changing(value);
					this.SendPropertyChanging();
					this._ファイル番号 = value;
					this.SendPropertyChanged("ファイル番号");
					this.Onファイル番号Changed();
				}
			}
		}
		
		/// <summary>
		/// Seventh and last key column. Changing any one of the seven key values gives the object a
		/// different identity from the row it was loaded from.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_読込順", DbType="Decimal(10,0) NOT NULL", IsPrimaryKey=true)]
		public decimal 読込順
		{
			get
			{
				return this._読込順;
			}
			set
			{
				// Only a numerically different value passes, so assigning the same value again in
				// a loop raises nothing.
				if ((this._読込順 != value))
				{
					this.On読込順Changing(value);
					this.SendPropertyChanging();
					this._読込順 = value;
					this.SendPropertyChanged("読込順");
					this.On読込順Changed();
				}
			}
		}
		
		/// <summary>
		/// The widest data column at VarChar(512), nullable because CanBeNull is not set. No
		/// UpdateCheck is given, so the default applies: LINQ to SQL puts the original value of
		/// this column into the WHERE clause of an update. If another writer changes the row after
		/// loading, SubmitChanges reports a conflict. The same holds for every data column below.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ001", DbType="VarChar(512)")]
		public string データ001
		{
			get
			{
				return this._データ001;
			}
			set
			{
				// Setting the same text again raises nothing, so assigning every column on an
				// unchanged object sends no events. An empty string and null differ: replacing
				// null with "" is reported and later written as an empty string, not NULL.
				if ((this._データ001 != value))
				{
					this.Onデータ001Changing(value);
					this.SendPropertyChanging();
					this._データ001 = value;
					this.SendPropertyChanged("データ001");
					this.Onデータ001Changed();
				}
			}
		}
		
		/// <summary>
		/// First of the VarChar(50) columns. VarChar is a non-Unicode type limited to 50 bytes, and
		/// the setter checks neither the length nor the characters of the value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ002", DbType="VarChar(50)")]
		public string データ002
		{
			get
			{
				return this._データ002;
			}
			set
			{
				if ((this._データ002 != value))
				{
					this.Onデータ002Changing(value);
					this.SendPropertyChanging();
					this._データ002 = value;
					this.SendPropertyChanged("データ002");
					this.Onデータ002Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ003", DbType="VarChar(50)")]
		public string データ003
		{
			get
			{
				return this._データ003;
			}
			set
			{
				if ((this._データ003 != value))
				{
					this.Onデータ003Changing(value);
					this.SendPropertyChanging();
					this._データ003 = value;
					this.SendPropertyChanged("データ003");
					this.Onデータ003Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ004", DbType="VarChar(50)")]
		public string データ004
		{
			get
			{
				return this._データ004;
			}
			set
			{
				if ((this._データ004 != value))
				{
					this.Onデータ004Changing(value);
					this.SendPropertyChanging();
					this._データ004 = value;
					this.SendPropertyChanged("データ004");
					this.Onデータ004Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ005", DbType="VarChar(50)")]
		public string データ005
		{
			get
			{
				return this._データ005;
			}
			set
			{
				if ((this._データ005 != value))
				{
					this.Onデータ005Changing(value);
					this.SendPropertyChanging();
					this._データ005 = value;
					this.SendPropertyChanged("データ005");
					this.Onデータ005Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ006", DbType="VarChar(50)")]
		public string データ006
		{
			get
			{
				return this._データ006;
			}
			set
			{
				if ((this._データ006 != value))
				{
					this.Onデータ006Changing(value);
					this.SendPropertyChanging();
					this._データ006 = value;
					this.SendPropertyChanged("データ006");
					this.Onデータ006Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ007", DbType="VarChar(50)")]
		public string データ007
		{
			get
			{
				return this._データ007;
			}
			set
			{
				if ((this._データ007 != value))
				{
					this.Onデータ007Changing(value);
					this.SendPropertyChanging();
					this._データ007 = value;
					this.SendPropertyChanged("データ007");
					this.Onデータ007Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ008", DbType="VarChar(50)")]
		public string データ008
		{
			get
			{
				return this._データ008;
			}
			set
			{
				if ((this._データ008 != value))
				{
					this.Onデータ008Changing(value);
					this.SendPropertyChanging();
					this._データ008 = value;
					this.SendPropertyChanged("データ008");
					this.Onデータ008Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ009", DbType="VarChar(50)")]
		public string データ009
		{
			get
			{
				return this._データ009;
			}
			set
			{
				if ((this._データ009 != value))
				{
					this.Onデータ009Changing(value);
					this.SendPropertyChanging();
					this._データ009 = value;
					this.SendPropertyChanged("データ009");
					this.Onデータ009Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ010", DbType="VarChar(50)")]
		public string データ010
		{
			get
			{
				return this._データ010;
			}
			set
			{
				if ((this._データ010 != value))
				{
					this.Onデータ010Changing(value);
					this.SendPropertyChanging();
					this._データ010 = value;
					this.SendPropertyChanged("データ010");
					this.Onデータ010Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ011", DbType="VarChar(50)")]
		public string データ011
		{
			get
			{
				return this._データ011;
			}
			set
			{
				if ((this._データ011 != value))
				{
					this.Onデータ011Changing(value);
					this.SendPropertyChanging();
					this._データ011 = value;
					this.SendPropertyChanged("データ011");
					this.Onデータ011Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ012", DbType="VarChar(50)")]
		public string データ012
		{
			get
			{
				return this._データ012;
			}
			set
			{
				if ((this._データ012 != value))
				{
					this.Onデータ012Changing(value);
					this.SendPropertyChanging();
					this._データ012 = value;
					this.SendPropertyChanged("データ012");
					this.Onデータ012Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ013", DbType="VarChar(50)")]
		public string データ013
		{
			get
			{
				return this._データ013;
			}
			set
			{
				if ((this._データ013 != value))
				{
					this.Onデータ013Changing(value);
					this.SendPropertyChanging();
					this._データ013 = value;
					this.SendPropertyChanged("データ013");
					this.Onデータ013Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ014", DbType="VarChar(50)")]
		public string データ014
		{
			get
			{
				return this._データ014;
			}
			set
			{
				if ((this._データ014 != value))
				{
					this.Onデータ014Changing(value);
					this.SendPropertyChanging();
					this._データ014 = value;
					this.SendPropertyChanged("データ014");
					this.Onデータ014Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ015", DbType="VarChar(50)")]
		public string データ015
		{
			get
			{
				return this._データ015;
			}
			set
			{
				if ((this._データ015 != value))
				{
					this.Onデータ015Changing(value);
					this.SendPropertyChanging();
					this._データ015 = value;
					this.SendPropertyChanged("データ015");
					this.Onデータ015Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ016", DbType="VarChar(50)")]
		public string データ016
		{
			get
			{
				return this._データ016;
			}
			set
			{
				if ((this._データ016 != value))
				{
					this.Onデータ016Changing(value);
					this.SendPropertyChanging();
					this._データ016 = value;
					this.SendPropertyChanged("データ016");
					this.Onデータ016Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ017", DbType="VarChar(50)")]
		public string データ017
		{
			get
			{
				return this._データ017;
			}
			set
			{
				if ((this._データ017 != value))
				{
					this.Onデータ017Changing(value);
					this.SendPropertyChanging();
					this._データ017 = value;
					this.SendPropertyChanged("データ017");
					this.Onデータ017Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ018", DbType="VarChar(50)")]
		public string データ018
		{
			get
			{
				return this._データ018;
			}
			set
			{
				if ((this._データ018 != value))
				{
					this.Onデータ018Changing(value);
					this.SendPropertyChanging();
					this._データ018 = value;
					this.SendPropertyChanged("データ018");
					this.Onデータ018Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ019", DbType="VarChar(50)")]
		public string データ019
		{
			get
			{
				return this._データ019;
			}
			set
			{
				if ((this._データ019 != value))
				{
					this.Onデータ019Changing(value);
					this.SendPropertyChanging();
					this._データ019 = value;
					this.SendPropertyChanged("データ019");
					this.Onデータ019Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ020", DbType="VarChar(50)")]
		public string データ020
		{
			get
			{
				return this._データ020;
			}
			set
			{
				if ((this._データ020 != value))
				{
					this.Onデータ020Changing(value);
					this.SendPropertyChanging();
					this._データ020 = value;
					this.SendPropertyChanged("データ020");
					this.Onデータ020Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ021", DbType="VarChar(50)")]
		public string データ021
		{
			get
			{
				return this._データ021;
			}
			set
			{
				if ((this._データ021 != value))
				{
					this.Onデータ021Changing(value);
					this.SendPropertyChanging();
					this._データ021 = value;
					this.SendPropertyChanged("データ021");
					this.Onデータ021Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ022", DbType="VarChar(50)")]
		public string データ022
		{
			get
			{
				return this._データ022;
			}
			set
			{
				if ((this._データ022 != value))
				{
					this.Onデータ022Changing(value);
					this.SendPropertyChanging();
					this._データ022 = value;
					this.SendPropertyChanged("データ022");
					this.Onデータ022Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ023", DbType="VarChar(50)")]
		public string データ023
		{
			get
			{
				return this._データ023;
			}
			set
			{
				if ((this._データ023 != value))
				{
					this.Onデータ023Changing(value);
					this.SendPropertyChanging();
					this._データ023 = value;
					this.SendPropertyChanged("データ023");
					this.Onデータ023Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ024", DbType="VarChar(50)")]
		public string データ024
		{
			get
			{
				return this._データ024;
			}
			set
			{
				if ((this._データ024 != value))
				{
					this.Onデータ024Changing(value);
					this.SendPropertyChanging();
					this._データ024 = value;
					this.SendPropertyChanged("データ024");
					this.Onデータ024Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ025", DbType="VarChar(50)")]
		public string データ025
		{
			get
			{
				return this._データ025;
			}
			set
			{
				if ((this._データ025 != value))
				{
					this.Onデータ025Changing(value);
					this.SendPropertyChanging();
					this._データ025 = value;
					this.SendPropertyChanged("データ025");
					this.Onデータ025Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ026", DbType="VarChar(50)")]
		public string データ026
		{
			get
			{
				return this._データ026;
			}
			set
			{
				if ((this._データ026 != value))
				{
					this.Onデータ026Changing(value);
					this.SendPropertyChanging();
					this._データ026 = value;
					this.SendPropertyChanged("データ026");
					this.Onデータ026Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ027", DbType="VarChar(50)")]
		public string データ027
		{
			get
			{
				return this._データ027;
			}
			set
			{
				if ((this._データ027 != value))
				{
					this.Onデータ027Changing(value);
					this.SendPropertyChanging();
					this._データ027 = value;
					this.SendPropertyChanged("データ027");
					this.Onデータ027Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ028", DbType="VarChar(50)")]
		public string データ028
		{
			get
			{
				return this._データ028;
			}
			set
			{
				if ((this._データ028 != value))
				{
					this.Onデータ028Changing(value);
					this.SendPropertyChanging();
					this._データ028 = value;
					this.SendPropertyChanged("データ028");
					this.Onデータ028Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ029", DbType="VarChar(50)")]
		public string データ029
		{
			get
			{
				return this._データ029;
			}
			set
			{
				if ((this._データ029 != value))
				{
					this.Onデータ029Changing(value);
					this.SendPropertyChanging();
					this._データ029 = value;
					this.SendPropertyChanged("データ029");
					this.Onデータ029Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ030", DbType="VarChar(50)")]
		public string データ030
		{
			get
			{
				return this._データ030;
			}
			set
			{
				if ((this._データ030 != value))
				{
					this.Onデータ030Changing(value);
					this.SendPropertyChanging();
					this._データ030 = value;
					this.SendPropertyChanged("データ030");
					this.Onデータ030Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ031", DbType="VarChar(50)")]
		public string データ031
		{
			get
			{
				return this._データ031;
			}
			set
			{
				if ((this._データ031 != value))
				{
					this.Onデータ031Changing(value);
					this.SendPropertyChanging();
					this._データ031 = value;
					this.SendPropertyChanged("データ031");
					this.Onデータ031Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ032", DbType="VarChar(50)")]
		public string データ032
		{
			get
			{
				return this._データ032;
			}
			set
			{
				if ((this._データ032 != value))
				{
					this.Onデータ032Changing(value);
					this.SendPropertyChanging();
					this._データ032 = value;
					this.SendPropertyChanged("データ032");
					this.Onデータ032Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ033", DbType="VarChar(50)")]
		public string データ033
		{
			get
			{
				return this._データ033;
			}
			set
			{
				if ((this._データ033 != value))
				{
					this.Onデータ033Changing(value);
					this.SendPropertyChanging();
					this._データ033 = value;
					this.SendPropertyChanged("データ033");
					this.Onデータ033Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ034", DbType="VarChar(50)")]
		public string データ034
		{
			get
			{
				return this._データ034;
			}
			set
			{
				if ((this._データ034 != value))
				{
					this.Onデータ034Changing(value);
					this.SendPropertyChanging();
					this._データ034 = value;
					this.SendPropertyChanged("データ034");
					this.Onデータ034Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ035", DbType="VarChar(50)")]
		public string データ035
		{
			get
			{
				return this._データ035;
			}
			set
			{
				if ((this._データ035 != value))
				{
					this.Onデータ035Changing(value);
					this.SendPropertyChanging();
					this._データ035 = value;
					this.SendPropertyChanged("データ035");
					this.Onデータ035Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ036", DbType="VarChar(50)")]
		public string データ036
		{
			get
			{
				return this._データ036;
			}
			set
			{
				if ((this._データ036 != value))
				{
					this.Onデータ036Changing(value);
					this.SendPropertyChanging();
					this._データ036 = value;
					this.SendPropertyChanged("データ036");
					this.Onデータ036Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ037", DbType="VarChar(50)")]
		public string データ037
		{
			get
			{
				return this._データ037;
			}
			set
			{
				if ((this._データ037 != value))
				{
					this.Onデータ037Changing(value);
					this.SendPropertyChanging();
					this._データ037 = value;
					this.SendPropertyChanged("データ037");
					this.Onデータ037Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ038", DbType="VarChar(50)")]
		public string データ038
		{
			get
			{
				return this._データ038;
			}
			set
			{
				if ((this._データ038 != value))
				{
					this.Onデータ038Changing(value);
					this.SendPropertyChanging();
					this._データ038 = value;
					this.SendPropertyChanged("データ038");
					this.Onデータ038Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ039", DbType="VarChar(50)")]
		public string データ039
		{
			get
			{
				return this._データ039;
			}
			set
			{
				if ((this._データ039 != value))
				{
					this.Onデータ039Changing(value);
					this.SendPropertyChanging();
					this._データ039 = value;
					this.SendPropertyChanged("データ039");
					this.Onデータ039Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ040", DbType="VarChar(50)")]
		public string データ040
		{
			get
			{
				return this._データ040;
			}
			set
			{
				if ((this._データ040 != value))
				{
					this.Onデータ040Changing(value);
					this.SendPropertyChanging();
					this._データ040 = value;
					this.SendPropertyChanged("データ040");
					this.Onデータ040Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ041", DbType="VarChar(50)")]
		public string データ041
		{
			get
			{
				return this._データ041;
			}
			set
			{
				if ((this._データ041 != value))
				{
					this.Onデータ041Changing(value);
					this.SendPropertyChanging();
					this._データ041 = value;
					this.SendPropertyChanged("データ041");
					this.Onデータ041Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ042", DbType="VarChar(50)")]
		public string データ042
		{
			get
			{
				return this._データ042;
			}
			set
			{
				if ((this._データ042 != value))
				{
					this.Onデータ042Changing(value);
					this.SendPropertyChanging();
					this._データ042 = value;
					this.SendPropertyChanged("データ042");
					this.Onデータ042Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ043", DbType="VarChar(50)")]
		public string データ043
		{
			get
			{
				return this._データ043;
			}
			set
			{
				if ((this._データ043 != value))
				{
					this.Onデータ043Changing(value);
					this.SendPropertyChanging();
					this._データ043 = value;
					this.SendPropertyChanged("データ043");
					this.Onデータ043Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ044", DbType="VarChar(50)")]
		public string データ044
		{
			get
			{
				return this._データ044;
			}
			set
			{
				if ((this._データ044 != value))
				{
					this.Onデータ044Changing(value);
					this.SendPropertyChanging();
					this._データ044 = value;
					this.SendPropertyChanged("データ044");
					this.Onデータ044Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ045", DbType="VarChar(50)")]
		public string データ045
		{
			get
			{
				return this._データ045;
			}
			set
			{
				if ((this._データ045 != value))
				{
					this.Onデータ045Changing(value);
					this.SendPropertyChanging();
					this._データ045 = value;
					this.SendPropertyChanged("データ045");
					this.Onデータ045Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ046", DbType="VarChar(50)")]
		public string データ046
		{
			get
			{
				return this._データ046;
			}
			set
			{
				if ((this._データ046 != value))
				{
					this.Onデータ046Changing(value);
					this.SendPropertyChanging();
					this._データ046 = value;
					this.SendPropertyChanged("データ046");
					this.Onデータ046Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ047", DbType="VarChar(50)")]
		public string データ047
		{
			get
			{
				return this._データ047;
			}
			set
			{
				if ((this._データ047 != value))
				{
					this.Onデータ047Changing(value);
					this.SendPropertyChanging();
					this._データ047 = value;
					this.SendPropertyChanged("データ047");
					this.Onデータ047Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ048", DbType="VarChar(50)")]
		public string データ048
		{
			get
			{
				return this._データ048;
			}
			set
			{
				if ((this._データ048 != value))
				{
					this.Onデータ048Changing(value);
					this.SendPropertyChanging();
					this._データ048 = value;
					this.SendPropertyChanged("データ048");
					this.Onデータ048Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ049", DbType="VarChar(50)")]
		public string データ049
		{
			get
			{
				return this._データ049;
			}
			set
			{
				if ((this._データ049 != value))
				{
					this.Onデータ049Changing(value);
					this.SendPropertyChanging();
					this._データ049 = value;
					this.SendPropertyChanged("データ049");
					this.Onデータ049Changed();
				}
			}
		}
		
		/// <summary>
		/// Property names are zero-padded to three digits, so sorting the names as strings gives
		/// numeric order: データ009 comes before データ010, and データ050 before データ100.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ050", DbType="VarChar(50)")]
		public string データ050
		{
			get
			{
				return this._データ050;
			}
			set
			{
				if ((this._データ050 != value))
				{
					this.Onデータ050Changing(value);
					this.SendPropertyChanging();
					this._データ050 = value;
					this.SendPropertyChanged("データ050");
					this.Onデータ050Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ051", DbType="VarChar(50)")]
		public string データ051
		{
			get
			{
				return this._データ051;
			}
			set
			{
				if ((this._データ051 != value))
				{
					this.Onデータ051Changing(value);
					this.SendPropertyChanging();
					this._データ051 = value;
					this.SendPropertyChanged("データ051");
					this.Onデータ051Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ052", DbType="VarChar(50)")]
		public string データ052
		{
			get
			{
				return this._データ052;
			}
			set
			{
				if ((this._データ052 != value))
				{
					this.Onデータ052Changing(value);
					this.SendPropertyChanging();
					this._データ052 = value;
					this.SendPropertyChanged("データ052");
					this.Onデータ052Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ053", DbType="VarChar(50)")]
		public string データ053
		{
			get
			{
				return this._データ053;
			}
			set
			{
				if ((this._データ053 != value))
				{
					this.Onデータ053Changing(value);
					this.SendPropertyChanging();
					this._データ053 = value;
					this.SendPropertyChanged("データ053");
					this.Onデータ053Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ054", DbType="VarChar(50)")]
		public string データ054
		{
			get
			{
				return this._データ054;
			}
			set
			{
				if ((this._データ054 != value))
				{
					this.Onデータ054Changing(value);
					this.SendPropertyChanging();
					this._データ054 = value;
					this.SendPropertyChanged("データ054");
					this.Onデータ054Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ055", DbType="VarChar(50)")]
		public string データ055
		{
			get
			{
				return this._データ055;
			}
			set
			{
				if ((this._データ055 != value))
				{
					this.Onデータ055Changing(value);
					this.SendPropertyChanging();
					this._データ055 = value;
					this.SendPropertyChanged("データ055");
					this.Onデータ055Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ056", DbType="VarChar(50)")]
		public string データ056
		{
			get
			{
				return this._データ056;
			}
			set
			{
				if ((this._データ056 != value))
				{
					this.Onデータ056Changing(value);
					this.SendPropertyChanging();
					this._データ056 = value;
					this.SendPropertyChanged("データ056");
					this.Onデータ056Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ057", DbType="VarChar(50)")]
		public string データ057
		{
			get
			{
				return this._データ057;
			}
			set
			{
				if ((this._データ057 != value))
				{
					this.Onデータ057Changing(value);
					this.SendPropertyChanging();
					this._データ057 = value;
					this.SendPropertyChanged("データ057");
					this.Onデータ057Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ058", DbType="VarChar(50)")]
		public string データ058
		{
			get
			{
				return this._データ058;
			}
			set
			{
				if ((this._データ058 != value))
				{
					this.Onデータ058Changing(value);
					this.SendPropertyChanging();
					this._データ058 = value;
					this.SendPropertyChanged("データ058");
					this.Onデータ058Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ059", DbType="VarChar(50)")]
		public string データ059
		{
			get
			{
				return this._データ059;
			}
			set
			{
				if ((this._データ059 != value))
				{
					this.Onデータ059Changing(value);
					this.SendPropertyChanging();
					this._データ059 = value;
					this.SendPropertyChanged("データ059");
					this.Onデータ059Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ060", DbType="VarChar(50)")]
		public string データ060
		{
			get
			{
				return this._データ060;
			}
			set
			{
				if ((this._データ060 != value))
				{
					this.Onデータ060Changing(value);
					this.SendPropertyChanging();
					this._データ060 = value;
					this.SendPropertyChanged("データ060");
					this.Onデータ060Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ061", DbType="VarChar(50)")]
		public string データ061
		{
			get
			{
				return this._データ061;
			}
			set
			{
				if ((this._データ061 != value))
				{
					this.Onデータ061Changing(value);
					this.SendPropertyChanging();
					this._データ061 = value;
					this.SendPropertyChanged("データ061");
					this.Onデータ061Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ062", DbType="VarChar(50)")]
		public string データ062
		{
			get
			{
				return this._データ062;
			}
			set
			{
				if ((this._データ062 != value))
				{
					this.Onデータ062Changing(value);
					this.SendPropertyChanging();
					this._データ062 = value;
					this.SendPropertyChanged("データ062");
					this.Onデータ062Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ063", DbType="VarChar(50)")]
		public string データ063
		{
			get
			{
				return this._データ063;
			}
			set
			{
				if ((this._データ063 != value))
				{
					this.Onデータ063Changing(value);
					this.SendPropertyChanging();
					this._データ063 = value;
					this.SendPropertyChanged("データ063");
					this.Onデータ063Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ064", DbType="VarChar(50)")]
		public string データ064
		{
			get
			{
				return this._データ064;
			}
			set
			{
				if ((this._データ064 != value))
				{
					this.Onデータ064Changing(value);
					this.SendPropertyChanging();
					this._データ064 = value;
					this.SendPropertyChanged("データ064");
					this.Onデータ064Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ065", DbType="VarChar(50)")]
		public string データ065
		{
			get
			{
				return this._データ065;
			}
			set
			{
				if ((this._データ065 != value))
				{
					this.Onデータ065Changing(value);
					this.SendPropertyChanging();
					this._データ065 = value;
					this.SendPropertyChanged("データ065");
					this.Onデータ065Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ066", DbType="VarChar(50)")]
		public string データ066
		{
			get
			{
				return this._データ066;
			}
			set
			{
				if ((this._データ066 != value))
				{
					this.Onデータ066Changing(value);
					this.SendPropertyChanging();
					this._データ066 = value;
					this.SendPropertyChanged("データ066");
					this.Onデータ066Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ067", DbType="VarChar(50)")]
		public string データ067
		{
			get
			{
				return this._データ067;
			}
			set
			{
				if ((this._データ067 != value))
				{
					this.Onデータ067Changing(value);
					this.SendPropertyChanging();
					this._データ067 = value;
					this.SendPropertyChanged("データ067");
					this.Onデータ067Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ068", DbType="VarChar(50)")]
		public string データ068
		{
			get
			{
				return this._データ068;
			}
			set
			{
				if ((this._データ068 != value))
				{
					this.Onデータ068Changing(value);
					this.SendPropertyChanging();
					this._データ068 = value;
					this.SendPropertyChanged("データ068");
					this.Onデータ068Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ069", DbType="VarChar(50)")]
		public string データ069
		{
			get
			{
				return this._データ069;
			}
			set
			{
				if ((this._データ069 != value))
				{
					this.Onデータ069Changing(value);
					this.SendPropertyChanging();
					this._データ069 = value;
					this.SendPropertyChanged("データ069");
					this.Onデータ069Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ070", DbType="VarChar(50)")]
		public string データ070
		{
			get
			{
				return this._データ070;
			}
			set
			{
				if ((this._データ070 != value))
				{
					this.Onデータ070Changing(value);
					this.SendPropertyChanging();
					this._データ070 = value;
					this.SendPropertyChanged("データ070");
					this.Onデータ070Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ071", DbType="VarChar(50)")]
		public string データ071
		{
			get
			{
				return this._データ071;
			}
			set
			{
				if ((this._データ071 != value))
				{
					this.Onデータ071Changing(value);
					this.SendPropertyChanging();
					this._データ071 = value;
					this.SendPropertyChanged("データ071");
					this.Onデータ071Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ072", DbType="VarChar(50)")]
		public string データ072
		{
			get
			{
				return this._データ072;
			}
			set
			{
				if ((this._データ072 != value))
				{
					this.Onデータ072Changing(value);
					this.SendPropertyChanging();
					this._データ072 = value;
					this.SendPropertyChanged("データ072");
					this.Onデータ072Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ073", DbType="VarChar(50)")]
		public string データ073
		{
			get
			{
				return this._データ073;
			}
			set
			{
				if ((this._データ073 != value))
				{
					this.Onデータ073Changing(value);
					this.SendPropertyChanging();
					this._データ073 = value;
					this.SendPropertyChanged("データ073");
					this.Onデータ073Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ074", DbType="VarChar(50)")]
		public string データ074
		{
			get
			{
				return this._データ074;
			}
			set
			{
				if ((this._データ074 != value))
				{
					this.Onデータ074Changing(value);
					this.SendPropertyChanging();
					this._データ074 = value;
					this.SendPropertyChanged("データ074");
					this.Onデータ074Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ075", DbType="VarChar(50)")]
		public string データ075
		{
			get
			{
				return this._データ075;
			}
			set
			{
				if ((this._データ075 != value))
				{
					this.Onデータ075Changing(value);
					this.SendPropertyChanging();
					this._データ075 = value;
					this.SendPropertyChanged("データ075");
					this.Onデータ075Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ076", DbType="VarChar(50)")]
		public string データ076
		{
			get
			{
				return this._データ076;
			}
			set
			{
				if ((this._データ076 != value))
				{
					this.Onデータ076Changing(value);
					this.SendPropertyChanging();
					this._データ076 = value;
					this.SendPropertyChanged("データ076");
					this.Onデータ076Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ077", DbType="VarChar(50)")]
		public string データ077
		{
			get
			{
				return this._データ077;
			}
			set
			{
				if ((this._データ077 != value))
				{
					this.Onデータ077Changing(value);
					this.SendPropertyChanging();
					this._データ077 = value;
					this.SendPropertyChanged("データ077");
					this.Onデータ077Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ078", DbType="VarChar(50)")]
		public string データ078
		{
			get
			{
				return this._データ078;
			}
			set
			{
				if ((this._データ078 != value))
				{
					this.Onデータ078Changing(value);
					this.SendPropertyChanging();
					this._データ078 = value;
					this.SendPropertyChanged("データ078");
					this.Onデータ078Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ079", DbType="VarChar(50)")]
		public string データ079
		{
			get
			{
				return this._データ079;
			}
			set
			{
				if ((this._データ079 != value))
				{
					this.Onデータ079Changing(value);
					this.SendPropertyChanging();
					this._データ079 = value;
					this.SendPropertyChanged("データ079");
					this.Onデータ079Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ080", DbType="VarChar(50)")]
		public string データ080
		{
			get
			{
				return this._データ080;
			}
			set
			{
				if ((this._データ080 != value))
				{
					this.Onデータ080Changing(value);
					this.SendPropertyChanging();
					this._データ080 = value;
					this.SendPropertyChanged("データ080");
					this.Onデータ080Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ081", DbType="VarChar(50)")]
		public string データ081
		{
			get
			{
				return this._データ081;
			}
			set
			{
				if ((this._データ081 != value))
				{
					this.Onデータ081Changing(value);
					this.SendPropertyChanging();
					this._データ081 = value;
					this.SendPropertyChanged("データ081");
					this.Onデータ081Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ082", DbType="VarChar(50)")]
		public string データ082
		{
			get
			{
				return this._データ082;
			}
			set
			{
				if ((this._データ082 != value))
				{
					this.Onデータ082Changing(value);
					this.SendPropertyChanging();
					this._データ082 = value;
					this.SendPropertyChanged("データ082");
					this.Onデータ082Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ083", DbType="VarChar(50)")]
		public string データ083
		{
			get
			{
				return this._データ083;
			}
			set
			{
				if ((this._データ083 != value))
				{
					this.Onデータ083Changing(value);
					this.SendPropertyChanging();
					this._データ083 = value;
					this.SendPropertyChanged("データ083");
					this.Onデータ083Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ084", DbType="VarChar(50)")]
		public string データ084
		{
			get
			{
				return this._データ084;
			}
			set
			{
				if ((this._データ084 != value))
				{
					this.Onデータ084Changing(value);
					this.SendPropertyChanging();
					this._データ084 = value;
					this.SendPropertyChanged("データ084");
					this.Onデータ084Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ085", DbType="VarChar(50)")]
		public string データ085
		{
			get
			{
				return this._データ085;
			}
			set
			{
				if ((this._データ085 != value))
				{
					this.Onデータ085Changing(value);
					this.SendPropertyChanging();
					this._データ085 = value;
					this.SendPropertyChanged("データ085");
					this.Onデータ085Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ086", DbType="VarChar(50)")]
		public string データ086
		{
			get
			{
				return this._データ086;
			}
			set
			{
				if ((this._データ086 != value))
				{
					this.Onデータ086Changing(value);
					this.SendPropertyChanging();
					this._データ086 = value;
					this.SendPropertyChanged("データ086");
					this.Onデータ086Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ087", DbType="VarChar(50)")]
		public string データ087
		{
			get
			{
				return this._データ087;
			}
			set
			{
				if ((this._データ087 != value))
				{
					this.Onデータ087Changing(value);
					this.SendPropertyChanging();
					this._データ087 = value;
					this.SendPropertyChanged("データ087");
					this.Onデータ087Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ088", DbType="VarChar(50)")]
		public string データ088
		{
			get
			{
				return this._データ088;
			}
			set
			{
				if ((this._データ088 != value))
				{
					this.Onデータ088Changing(value);
					this.SendPropertyChanging();
					this._データ088 = value;
					this.SendPropertyChanged("データ088");
					this.Onデータ088Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ089", DbType="VarChar(50)")]
		public string データ089
		{
			get
			{
				return this._データ089;
			}
			set
			{
				if ((this._データ089 != value))
				{
					this.Onデータ089Changing(value);
					this.SendPropertyChanging();
					this._データ089 = value;
					this.SendPropertyChanged("データ089");
					this.Onデータ089Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ090", DbType="VarChar(50)")]
		public string データ090
		{
			get
			{
				return this._データ090;
			}
			set
			{
				if ((this._データ090 != value))
				{
					this.Onデータ090Changing(value);
					this.SendPropertyChanging();
					this._データ090 = value;
					this.SendPropertyChanged("データ090");
					this.Onデータ090Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ091", DbType="VarChar(50)")]
		public string データ091
		{
			get
			{
				return this._データ091;
			}
			set
			{
				if ((this._データ091 != value))
				{
					this.Onデータ091Changing(value);
					this.SendPropertyChanging();
					this._データ091 = value;
					this.SendPropertyChanged("データ091");
					this.Onデータ091Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ092", DbType="VarChar(50)")]
		public string データ092
		{
			get
			{
				return this._データ092;
			}
			set
			{
				if ((this._データ092 != value))
				{
					this.Onデータ092Changing(value);
					this.SendPropertyChanging();
					this._データ092 = value;
					this.SendPropertyChanged("データ092");
					this.Onデータ092Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ093", DbType="VarChar(50)")]
		public string データ093
		{
			get
			{
				return this._データ093;
			}
			set
			{
				if ((this._データ093 != value))
				{
					this.Onデータ093Changing(value);
					this.SendPropertyChanging();
					this._データ093 = value;
					this.SendPropertyChanged("データ093");
					this.Onデータ093Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ094", DbType="VarChar(50)")]
		public string データ094
		{
			get
			{
				return this._データ094;
			}
			set
			{
				if ((this._データ094 != value))
				{
					this.Onデータ094Changing(value);
					this.SendPropertyChanging();
					this._データ094 = value;
					this.SendPropertyChanged("データ094");
					this.Onデータ094Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ095", DbType="VarChar(50)")]
		public string データ095
		{
			get
			{
				return this._データ095;
			}
			set
			{
				if ((this._データ095 != value))
				{
					this.Onデータ095Changing(value);
					this.SendPropertyChanging();
					this._データ095 = value;
					this.SendPropertyChanged("データ095");
					this.Onデータ095Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ096", DbType="VarChar(50)")]
		public string データ096
		{
			get
			{
				return this._データ096;
			}
			set
			{
				if ((this._データ096 != value))
				{
					this.Onデータ096Changing(value);
					this.SendPropertyChanging();
					this._データ096 = value;
					this.SendPropertyChanged("データ096");
					this.Onデータ096Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ097", DbType="VarChar(50)")]
		public string データ097
		{
			get
			{
				return this._データ097;
			}
			set
			{
				if ((this._データ097 != value))
				{
					this.Onデータ097Changing(value);
					this.SendPropertyChanging();
					this._データ097 = value;
					this.SendPropertyChanged("データ097");
					this.Onデータ097Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ098", DbType="VarChar(50)")]
		public string データ098
		{
			get
			{
				return this._データ098;
			}
			set
			{
				if ((this._データ098 != value))
				{
					this.Onデータ098Changing(value);
					this.SendPropertyChanging();
					this._データ098 = value;
					this.SendPropertyChanged("データ098");
					this.Onデータ098Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ099", DbType="VarChar(50)")]
		public string データ099
		{
			get
			{
				return this._データ099;
			}
			set
			{
				if ((this._データ099 != value))
				{
					this.Onデータ099Changing(value);
					this.SendPropertyChanging();
					this._データ099 = value;
					this.SendPropertyChanged("データ099");
					this.Onデータ099Changed();
				}
			}
		}
		
		/// <summary>
		/// Every data property stands alone: a setter reads and writes only its own field and
		/// raises events only for its own name. Setting データ100 never affects データ099 or データ101.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ100", DbType="VarChar(50)")]
		public string データ100
		{
			get
			{
				return this._データ100;
			}
			set
			{
				if ((this._データ100 != value))
				{
					this.Onデータ100Changing(value);
					this.SendPropertyChanging();
					this._データ100 = value;
					this.SendPropertyChanged("データ100");
					this.Onデータ100Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ101", DbType="VarChar(50)")]
		public string データ101
		{
			get
			{
				return this._データ101;
			}
			set
			{
				if ((this._データ101 != value))
				{
					this.Onデータ101Changing(value);
					this.SendPropertyChanging();
					this._データ101 = value;
					this.SendPropertyChanged("データ101");
					this.Onデータ101Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ102", DbType="VarChar(50)")]
		public string データ102
		{
			get
			{
				return this._データ102;
			}
			set
			{
				if ((this._データ102 != value))
				{
					this.Onデータ102Changing(value);
					this.SendPropertyChanging();
					this._データ102 = value;
					this.SendPropertyChanged("データ102");
					this.Onデータ102Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ103", DbType="VarChar(50)")]
		public string データ103
		{
			get
			{
				return this._データ103;
			}
			set
			{
				if ((this._データ103 != value))
				{
					this.Onデータ103Changing(value);
					this.SendPropertyChanging();
					this._データ103 = value;
					this.SendPropertyChanged("データ103");
					this.Onデータ103Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ104", DbType="VarChar(50)")]
		public string データ104
		{
			get
			{
				return this._データ104;
			}
			set
			{
				if ((this._データ104 != value))
				{
					this.Onデータ104Changing(value);
					this.SendPropertyChanging();
					this._データ104 = value;
					this.SendPropertyChanged("データ104");
					this.Onデータ104Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ105", DbType="VarChar(50)")]
		public string データ105
		{
			get
			{
				return this._データ105;
			}
			set
			{
				if ((this._データ105 != value))
				{
					this.Onデータ105Changing(value);
					this.SendPropertyChanging();
					this._データ105 = value;
					this.SendPropertyChanged("データ105");
					this.Onデータ105Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ106", DbType="VarChar(50)")]
		public string データ106
		{
			get
			{
				return this._データ106;
			}
			set
			{
				if ((this._データ106 != value))
				{
					this.Onデータ106Changing(value);
					this.SendPropertyChanging();
					this._データ106 = value;
					this.SendPropertyChanged("データ106");
					this.Onデータ106Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ107", DbType="VarChar(50)")]
		public string データ107
		{
			get
			{
				return this._データ107;
			}
			set
			{
				if ((this._データ107 != value))
				{
					this.Onデータ107Changing(value);
					this.SendPropertyChanging();
					this._データ107 = value;
					this.SendPropertyChanged("データ107");
					this.Onデータ107Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ108", DbType="VarChar(50)")]
		public string データ108
		{
			get
			{
				return this._データ108;
			}
			set
			{
				if ((this._データ108 != value))
				{
					this.Onデータ108Changing(value);
					this.SendPropertyChanging();
					this._データ108 = value;
					this.SendPropertyChanged("データ108");
					this.Onデータ108Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ109", DbType="VarChar(50)")]
		public string データ109
		{
			get
			{
				return this._データ109;
			}
			set
			{
				if ((this._データ109 != value))
				{
					this.Onデータ109Changing(value);
					this.SendPropertyChanging();
					this._データ109 = value;
					this.SendPropertyChanged("データ109");
					this.Onデータ109Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ110", DbType="VarChar(50)")]
		public string データ110
		{
			get
			{
				return this._データ110;
			}
			set
			{
				if ((this._データ110 != value))
				{
					this.Onデータ110Changing(value);
					this.SendPropertyChanging();
					this._データ110 = value;
					this.SendPropertyChanged("データ110");
					this.Onデータ110Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ111", DbType="VarChar(50)")]
		public string データ111
		{
			get
			{
				return this._データ111;
			}
			set
			{
				if ((this._データ111 != value))
				{
					this.Onデータ111Changing(value);
					this.SendPropertyChanging();
					this._データ111 = value;
					this.SendPropertyChanged("データ111");
					this.Onデータ111Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ112", DbType="VarChar(50)")]
		public string データ112
		{
			get
			{
				return this._データ112;
			}
			set
			{
				if ((this._データ112 != value))
				{
					this.Onデータ112Changing(value);
					this.SendPropertyChanging();
					this._データ112 = value;
					this.SendPropertyChanged("データ112");
					this.Onデータ112Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ113", DbType="VarChar(50)")]
		public string データ113
		{
			get
			{
				return this._データ113;
			}
			set
			{
				if ((this._データ113 != value))
				{
					this.Onデータ113Changing(value);
					this.SendPropertyChanging();
					this._データ113 = value;
					this.SendPropertyChanged("データ113");
					this.Onデータ113Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ114", DbType="VarChar(50)")]
		public string データ114
		{
			get
			{
				return this._データ114;
			}
			set
			{
				if ((this._データ114 != value))
				{
					this.Onデータ114Changing(value);
					this.SendPropertyChanging();
					this._データ114 = value;
					this.SendPropertyChanged("データ114");
					this.Onデータ114Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ115", DbType="VarChar(50)")]
		public string データ115
		{
			get
			{
				return this._データ115;
			}
			set
			{
				if ((this._データ115 != value))
				{
					this.Onデータ115Changing(value);
					this.SendPropertyChanging();
					this._データ115 = value;
					this.SendPropertyChanged("データ115");
					this.Onデータ115Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ116", DbType="VarChar(50)")]
		public string データ116
		{
			get
			{
				return this._データ116;
			}
			set
			{
				if ((this._データ116 != value))
				{
					this.Onデータ116Changing(value);
					this.SendPropertyChanging();
					this._データ116 = value;
					this.SendPropertyChanged("データ116");
					this.Onデータ116Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ117", DbType="VarChar(50)")]
		public string データ117
		{
			get
			{
				return this._データ117;
			}
			set
			{
				if ((this._データ117 != value))
				{
					this.Onデータ117Changing(value);
					this.SendPropertyChanging();
					this._データ117 = value;
					this.SendPropertyChanged("データ117");
					this.Onデータ117Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ118", DbType="VarChar(50)")]
		public string データ118
		{
			get
			{
				return this._データ118;
			}
			set
			{
				if ((this._データ118 != value))
				{
					this.Onデータ118Changing(value);
					this.SendPropertyChanging();
					this._データ118 = value;
					this.SendPropertyChanged("データ118");
					this.Onデータ118Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ119", DbType="VarChar(50)")]
		public string データ119
		{
			get
			{
				return this._データ119;
			}
			set
			{
				if ((this._データ119 != value))
				{
					this.Onデータ119Changing(value);
					this.SendPropertyChanging();
					this._データ119 = value;
					this.SendPropertyChanged("データ119");
					this.Onデータ119Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ120", DbType="VarChar(50)")]
		public string データ120
		{
			get
			{
				return this._データ120;
			}
			set
			{
				if ((this._データ120 != value))
				{
					this.Onデータ120Changing(value);
					this.SendPropertyChanging();
					this._データ120 = value;
					this.SendPropertyChanged("データ120");
					this.Onデータ120Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ121", DbType="VarChar(50)")]
		public string データ121
		{
			get
			{
				return this._データ121;
			}
			set
			{
				if ((this._データ121 != value))
				{
					this.Onデータ121Changing(value);
					this.SendPropertyChanging();
					this._データ121 = value;
					this.SendPropertyChanged("データ121");
					this.Onデータ121Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ122", DbType="VarChar(50)")]
		public string データ122
		{
			get
			{
				return this._データ122;
			}
			set
			{
				if ((this._データ122 != value))
				{
					this.Onデータ122Changing(value);
					this.SendPropertyChanging();
					this._データ122 = value;
					this.SendPropertyChanged("データ122");
					this.Onデータ122Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ123", DbType="VarChar(50)")]
		public string データ123
		{
			get
			{
				return this._データ123;
			}
			set
			{
				if ((this._データ123 != value))
				{
					this.Onデータ123Changing(value);
					this.SendPropertyChanging();
					this._データ123 = value;
					this.SendPropertyChanged("データ123");
					this.Onデータ123Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ124", DbType="VarChar(50)")]
		public string データ124
		{
			get
			{
				return this._データ124;
			}
			set
			{
				if ((this._データ124 != value))
				{
					this.Onデータ124Changing(value);
					this.SendPropertyChanging();
					this._データ124 = value;
					this.SendPropertyChanged("データ124");
					this.Onデータ124Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ125", DbType="VarChar(50)")]
		public string データ125
		{
			get
			{
				return this._データ125;
			}
			set
			{
				if ((this._データ125 != value))
				{
					this.Onデータ125Changing(value);
					this.SendPropertyChanging();
					this._データ125 = value;
					this.SendPropertyChanged("データ125");
					this.Onデータ125Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ126", DbType="VarChar(50)")]
		public string データ126
		{
			get
			{
				return this._データ126;
			}
			set
			{
				if ((this._データ126 != value))
				{
					this.Onデータ126Changing(value);
					this.SendPropertyChanging();
					this._データ126 = value;
					this.SendPropertyChanged("データ126");
					this.Onデータ126Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ127", DbType="VarChar(50)")]
		public string データ127
		{
			get
			{
				return this._データ127;
			}
			set
			{
				if ((this._データ127 != value))
				{
					this.Onデータ127Changing(value);
					this.SendPropertyChanging();
					this._データ127 = value;
					this.SendPropertyChanged("データ127");
					this.Onデータ127Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ128", DbType="VarChar(50)")]
		public string データ128
		{
			get
			{
				return this._データ128;
			}
			set
			{
				if ((this._データ128 != value))
				{
					this.Onデータ128Changing(value);
					this.SendPropertyChanging();
					this._データ128 = value;
					this.SendPropertyChanged("データ128");
					this.Onデータ128Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ129", DbType="VarChar(50)")]
		public string データ129
		{
			get
			{
				return this._データ129;
			}
			set
			{
				if ((this._データ129 != value))
				{
					this.Onデータ129Changing(value);
					this.SendPropertyChanging();
					this._データ129 = value;
					this.SendPropertyChanged("データ129");
					this.Onデータ129Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ130", DbType="VarChar(50)")]
		public string データ130
		{
			get
			{
				return this._データ130;
			}
			set
			{
				if ((this._データ130 != value))
				{
					this.Onデータ130Changing(value);
					this.SendPropertyChanging();
					this._データ130 = value;
					this.SendPropertyChanged("データ130");
					this.Onデータ130Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ131", DbType="VarChar(50)")]
		public string データ131
		{
			get
			{
				return this._データ131;
			}
			set
			{
				if ((this._データ131 != value))
				{
					this.Onデータ131Changing(value);
					this.SendPropertyChanging();
					this._データ131 = value;
					this.SendPropertyChanged("データ131");
					this.Onデータ131Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ132", DbType="VarChar(50)")]
		public string データ132
		{
			get
			{
				return this._データ132;
			}
			set
			{
				if ((this._データ132 != value))
				{
					this.Onデータ132Changing(value);
					this.SendPropertyChanging();
					this._データ132 = value;
					this.SendPropertyChanged("データ132");
					this.Onデータ132Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ133", DbType="VarChar(50)")]
		public string データ133
		{
			get
			{
				return this._データ133;
			}
			set
			{
				if ((this._データ133 != value))
				{
					this.Onデータ133Changing(value);
					this.SendPropertyChanging();
					this._データ133 = value;
					this.SendPropertyChanged("データ133");
					this.Onデータ133Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ134", DbType="VarChar(50)")]
		public string データ134
		{
			get
			{
				return this._データ134;
			}
			set
			{
				if ((this._データ134 != value))
				{
					this.Onデータ134Changing(value);
					this.SendPropertyChanging();
					this._データ134 = value;
					this.SendPropertyChanged("データ134");
					this.Onデータ134Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ135", DbType="VarChar(50)")]
		public string データ135
		{
			get
			{
				return this._データ135;
			}
			set
			{
				if ((this._データ135 != value))
				{
					this.Onデータ135Changing(value);
					this.SendPropertyChanging();
					this._データ135 = value;
					this.SendPropertyChanged("データ135");
					this.Onデータ135Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ136", DbType="VarChar(50)")]
		public string データ136
		{
			get
			{
				return this._データ136;
			}
			set
			{
				if ((this._データ136 != value))
				{
					this.Onデータ136Changing(value);
					this.SendPropertyChanging();
					this._データ136 = value;
					this.SendPropertyChanged("データ136");
					this.Onデータ136Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ137", DbType="VarChar(50)")]
		public string データ137
		{
			get
			{
				return this._データ137;
			}
			set
			{
				if ((this._データ137 != value))
				{
					this.Onデータ137Changing(value);
					this.SendPropertyChanging();
					this._データ137 = value;
					this.SendPropertyChanged("データ137");
					this.Onデータ137Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ138", DbType="VarChar(50)")]
		public string データ138
		{
			get
			{
				return this._データ138;
			}
			set
			{
				if ((this._データ138 != value))
				{
					this.Onデータ138Changing(value);
					this.SendPropertyChanging();
					this._データ138 = value;
					this.SendPropertyChanged("データ138");
					this.Onデータ138Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ139", DbType="VarChar(50)")]
		public string データ139
		{
			get
			{
				return this._データ139;
			}
			set
			{
				if ((this._データ139 != value))
				{
					this.Onデータ139Changing(value);
					this.SendPropertyChanging();
					this._データ139 = value;
					this.SendPropertyChanged("データ139");
					this.Onデータ139Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ140", DbType="VarChar(50)")]
		public string データ140
		{
			get
			{
				return this._データ140;
			}
			set
			{
				if ((this._データ140 != value))
				{
					this.Onデータ140Changing(value);
					this.SendPropertyChanging();
					this._データ140 = value;
					this.SendPropertyChanged("データ140");
					this.Onデータ140Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ141", DbType="VarChar(50)")]
		public string データ141
		{
			get
			{
				return this._データ141;
			}
			set
			{
				if ((this._データ141 != value))
				{
					this.Onデータ141Changing(value);
					this.SendPropertyChanging();
					this._データ141 = value;
					this.SendPropertyChanged("データ141");
					this.Onデータ141Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ142", DbType="VarChar(50)")]
		public string データ142
		{
			get
			{
				return this._データ142;
			}
			set
			{
				if ((this._データ142 != value))
				{
					this.Onデータ142Changing(value);
					this.SendPropertyChanging();
					this._データ142 = value;
					this.SendPropertyChanged("データ142");
					this.Onデータ142Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ143", DbType="VarChar(50)")]
		public string データ143
		{
			get
			{
				return this._データ143;
			}
			set
			{
				if ((this._データ143 != value))
				{
					this.Onデータ143Changing(value);
					this.SendPropertyChanging();
					this._データ143 = value;
					this.SendPropertyChanged("データ143");
					this.Onデータ143Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ144", DbType="VarChar(50)")]
		public string データ144
		{
			get
			{
				return this._データ144;
			}
			set
			{
				if ((this._データ144 != value))
				{
					this.Onデータ144Changing(value);
					this.SendPropertyChanging();
					this._データ144 = value;
					this.SendPropertyChanged("データ144");
					this.Onデータ144Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ145", DbType="VarChar(50)")]
		public string データ145
		{
			get
			{
				return this._データ145;
			}
			set
			{
				if ((this._データ145 != value))
				{
					this.Onデータ145Changing(value);
					this.SendPropertyChanging();
					this._データ145 = value;
					this.SendPropertyChanged("データ145");
					this.Onデータ145Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ146", DbType="VarChar(50)")]
		public string データ146
		{
			get
			{
				return this._データ146;
			}
			set
			{
				if ((this._データ146 != value))
				{
					this.Onデータ146Changing(value);
					this.SendPropertyChanging();
					this._データ146 = value;
					this.SendPropertyChanged("データ146");
					this.Onデータ146Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ147", DbType="VarChar(50)")]
		public string データ147
		{
			get
			{
				return this._データ147;
			}
			set
			{
				if ((this._データ147 != value))
				{
					this.Onデータ147Changing(value);
					this.SendPropertyChanging();
					this._データ147 = value;
					this.SendPropertyChanged("データ147");
					this.Onデータ147Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ148", DbType="VarChar(50)")]
		public string データ148
		{
			get
			{
				return this._データ148;
			}
			set
			{
				if ((this._データ148 != value))
				{
					this.Onデータ148Changing(value);
					this.SendPropertyChanging();
					this._データ148 = value;
					this.SendPropertyChanged("データ148");
					this.Onデータ148Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ149", DbType="VarChar(50)")]
		public string データ149
		{
			get
			{
				return this._データ149;
			}
			set
			{
				if ((this._データ149 != value))
				{
					this.Onデータ149Changing(value);
					this.SendPropertyChanging();
					this._データ149 = value;
					this.SendPropertyChanged("データ149");
					this.Onデータ149Changed();
				}
			}
		}
		
		/// <summary>
		/// Nothing here offers access by column number. Code that fills columns by position has to
		/// turn a position into a property name, for example 150 into "データ150", and set that
		/// property.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ150", DbType="VarChar(50)")]
		public string データ150
		{
			get
			{
				return this._データ150;
			}
			set
			{
				if ((this._データ150 != value))
				{
					this.Onデータ150Changing(value);
					this.SendPropertyChanging();
					this._データ150 = value;
					this.SendPropertyChanged("データ150");
					this.Onデータ150Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ151", DbType="VarChar(50)")]
		public string データ151
		{
			get
			{
				return this._データ151;
			}
			set
			{
				if ((this._データ151 != value))
				{
					this.Onデータ151Changing(value);
					this.SendPropertyChanging();
					this._データ151 = value;
					this.SendPropertyChanged("データ151");
					this.Onデータ151Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ152", DbType="VarChar(50)")]
		public string データ152
		{
			get
			{
				return this._データ152;
			}
			set
			{
				if ((this._データ152 != value))
				{
					this.Onデータ152Changing(value);
					this.SendPropertyChanging();
					this._データ152 = value;
					this.SendPropertyChanged("データ152");
					this.Onデータ152Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ153", DbType="VarChar(50)")]
		public string データ153
		{
			get
			{
				return this._データ153;
			}
			set
			{
				if ((this._データ153 != value))
				{
					this.Onデータ153Changing(value);
					this.SendPropertyChanging();
					this._データ153 = value;
					this.SendPropertyChanged("データ153");
					this.Onデータ153Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ154", DbType="VarChar(50)")]
		public string データ154
		{
			get
			{
				return this._データ154;
			}
			set
			{
				if ((this._データ154 != value))
				{
					this.Onデータ154Changing(value);
					this.SendPropertyChanging();
					this._データ154 = value;
					this.SendPropertyChanged("データ154");
					this.Onデータ154Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ155", DbType="VarChar(50)")]
		public string データ155
		{
			get
			{
				return this._データ155;
			}
			set
			{
				if ((this._データ155 != value))
				{
					this.Onデータ155Changing(value);
					this.SendPropertyChanging();
					this._データ155 = value;
					this.SendPropertyChanged("データ155");
					this.Onデータ155Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ156", DbType="VarChar(50)")]
		public string データ156
		{
			get
			{
				return this._データ156;
			}
			set
			{
				if ((this._データ156 != value))
				{
					this.Onデータ156Changing(value);
					this.SendPropertyChanging();
					this._データ156 = value;
					this.SendPropertyChanged("データ156");
					this.Onデータ156Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ157", DbType="VarChar(50)")]
		public string データ157
		{
			get
			{
				return this._データ157;
			}
			set
			{
				if ((this._データ157 != value))
				{
					this.Onデータ157Changing(value);
					this.SendPropertyChanging();
					this._データ157 = value;
					this.SendPropertyChanged("データ157");
					this.Onデータ157Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ158", DbType="VarChar(50)")]
		public string データ158
		{
			get
			{
				return this._データ158;
			}
			set
			{
				if ((this._データ158 != value))
				{
					this.Onデータ158Changing(value);
					this.SendPropertyChanging();
					this._データ158 = value;
					this.SendPropertyChanged("データ158");
					this.Onデータ158Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ159", DbType="VarChar(50)")]
		public string データ159
		{
			get
			{
				return this._データ159;
			}
			set
			{
				if ((this._データ159 != value))
				{
					this.Onデータ159Changing(value);
					this.SendPropertyChanging();
					this._データ159 = value;
					this.SendPropertyChanged("データ159");
					this.Onデータ159Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ160", DbType="VarChar(50)")]
		public string データ160
		{
			get
			{
				return this._データ160;
			}
			set
			{
				if ((this._データ160 != value))
				{
					this.Onデータ160Changing(value);
					this.SendPropertyChanging();
					this._データ160 = value;
					this.SendPropertyChanged("データ160");
					this.Onデータ160Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ161", DbType="VarChar(50)")]
		public string データ161
		{
			get
			{
				return this._データ161;
			}
			set
			{
				if ((this._データ161 != value))
				{
					this.Onデータ161Changing(value);
					this.SendPropertyChanging();
					this._データ161 = value;
					this.SendPropertyChanged("データ161");
					this.Onデータ161Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ162", DbType="VarChar(50)")]
		public string データ162
		{
			get
			{
				return this._データ162;
			}
			set
			{
				if ((this._データ162 != value))
				{
					this.Onデータ162Changing(value);
					this.SendPropertyChanging();
					this._データ162 = value;
					this.SendPropertyChanged("データ162");
					this.Onデータ162Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ163", DbType="VarChar(50)")]
		public string データ163
		{
			get
			{
				return this._データ163;
			}
			set
			{
				if ((this._データ163 != value))
				{
					this.Onデータ163Changing(value);
					this.SendPropertyChanging();
					this._データ163 = value;
					this.SendPropertyChanged("データ163");
					this.Onデータ163Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ164", DbType="VarChar(50)")]
		public string データ164
		{
			get
			{
				return this._データ164;
			}
			set
			{
				if ((this._データ164 != value))
				{
					this.Onデータ164Changing(value);
					this.SendPropertyChanging();
					this._データ164 = value;
					this.SendPropertyChanged("データ164");
					this.Onデータ164Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ165", DbType="VarChar(50)")]
		public string データ165
		{
			get
			{
				return this._データ165;
			}
			set
			{
				if ((this._データ165 != value))
				{
					this.Onデータ165Changing(value);
					this.SendPropertyChanging();
					this._データ165 = value;
					this.SendPropertyChanged("データ165");
					this.Onデータ165Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ166", DbType="VarChar(50)")]
		public string データ166
		{
			get
			{
				return this._データ166;
			}
			set
			{
				if ((this._データ166 != value))
				{
					this.Onデータ166Changing(value);
					this.SendPropertyChanging();
					this._データ166 = value;
					this.SendPropertyChanged("データ166");
					this.Onデータ166Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ167", DbType="VarChar(50)")]
		public string データ167
		{
			get
			{
				return this._データ167;
			}
			set
			{
				if ((this._データ167 != value))
				{
					this.Onデータ167Changing(value);
					this.SendPropertyChanging();
					this._データ167 = value;
					this.SendPropertyChanged("データ167");
					this.Onデータ167Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ168", DbType="VarChar(50)")]
		public string データ168
		{
			get
			{
				return this._データ168;
			}
			set
			{
				if ((this._データ168 != value))
				{
					this.Onデータ168Changing(value);
					this.SendPropertyChanging();
					this._データ168 = value;
					this.SendPropertyChanged("データ168");
					this.Onデータ168Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ169", DbType="VarChar(50)")]
		public string データ169
		{
			get
			{
				return this._データ169;
			}
			set
			{
				if ((this._データ169 != value))
				{
					this.Onデータ169Changing(value);
					this.SendPropertyChanging();
					this._データ169 = value;
					this.SendPropertyChanged("データ169");
					this.Onデータ169Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ170", DbType="VarChar(50)")]
		public string データ170
		{
			get
			{
				return this._データ170;
			}
			set
			{
				if ((this._データ170 != value))
				{
					this.Onデータ170Changing(value);
					this.SendPropertyChanging();
					this._データ170 = value;
					this.SendPropertyChanged("データ170");
					this.Onデータ170Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ171", DbType="VarChar(50)")]
		public string データ171
		{
			get
			{
				return this._データ171;
			}
			set
			{
				if ((this._データ171 != value))
				{
					this.Onデータ171Changing(value);
					this.SendPropertyChanging();
					this._データ171 = value;
					this.SendPropertyChanged("データ171");
					this.Onデータ171Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ172", DbType="VarChar(50)")]
		public string データ172
		{
			get
			{
				return this._データ172;
			}
			set
			{
				if ((this._データ172 != value))
				{
					this.Onデータ172Changing(value);
					this.SendPropertyChanging();
					this._データ172 = value;
					this.SendPropertyChanged("データ172");
					this.Onデータ172Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ173", DbType="VarChar(50)")]
		public string データ173
		{
			get
			{
				return this._データ173;
			}
			set
			{
				if ((this._データ173 != value))
				{
					this.Onデータ173Changing(value);
					this.SendPropertyChanging();
					this._データ173 = value;
					this.SendPropertyChanged("データ173");
					this.Onデータ173Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ174", DbType="VarChar(50)")]
		public string データ174
		{
			get
			{
				return this._データ174;
			}
			set
			{
				if ((this._データ174 != value))
				{
					this.Onデータ174Changing(value);
					this.SendPropertyChanging();
					this._データ174 = value;
					this.SendPropertyChanged("データ174");
					this.Onデータ174Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ175", DbType="VarChar(50)")]
		public string データ175
		{
			get
			{
				return this._データ175;
			}
			set
			{
				if ((this._データ175 != value))
				{
					this.Onデータ175Changing(value);
					this.SendPropertyChanging();
					this._データ175 = value;
					this.SendPropertyChanged("データ175");
					this.Onデータ175Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ176", DbType="VarChar(50)")]
		public string データ176
		{
			get
			{
				return this._データ176;
			}
			set
			{
				if ((this._データ176 != value))
				{
					this.Onデータ176Changing(value);
					this.SendPropertyChanging();
					this._データ176 = value;
					this.SendPropertyChanged("データ176");
					this.Onデータ176Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ177", DbType="VarChar(50)")]
		public string データ177
		{
			get
			{
				return this._データ177;
			}
			set
			{
				if ((this._データ177 != value))
				{
					this.Onデータ177Changing(value);
					this.SendPropertyChanging();
					this._データ177 = value;
					this.SendPropertyChanged("データ177");
					this.Onデータ177Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ178", DbType="VarChar(50)")]
		public string データ178
		{
			get
			{
				return this._データ178;
			}
			set
			{
				if ((this._データ178 != value))
				{
					this.Onデータ178Changing(value);
					this.SendPropertyChanging();
					this._データ178 = value;
					this.SendPropertyChanged("データ178");
					this.Onデータ178Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ179", DbType="VarChar(50)")]
		public string データ179
		{
			get
			{
				return this._データ179;
			}
			set
			{
				if ((this._データ179 != value))
				{
					this.Onデータ179Changing(value);
					this.SendPropertyChanging();
					this._データ179 = value;
					this.SendPropertyChanged("データ179");
					this.Onデータ179Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ180", DbType="VarChar(50)")]
		public string データ180
		{
			get
			{
				return this._データ180;
			}
			set
			{
				if ((this._データ180 != value))
				{
					this.Onデータ180Changing(value);
					this.SendPropertyChanging();
					this._データ180 = value;
					this.SendPropertyChanged("データ180");
					this.Onデータ180Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ181", DbType="VarChar(50)")]
		public string データ181
		{
			get
			{
				return this._データ181;
			}
			set
			{
				if ((this._データ181 != value))
				{
					this.Onデータ181Changing(value);
					this.SendPropertyChanging();
					this._データ181 = value;
					this.SendPropertyChanged("データ181");
					this.Onデータ181Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ182", DbType="VarChar(50)")]
		public string データ182
		{
			get
			{
				return this._データ182;
			}
			set
			{
				if ((this._データ182 != value))
				{
					this.Onデータ182Changing(value);
					this.SendPropertyChanging();
					this._データ182 = value;
					this.SendPropertyChanged("データ182");
					this.Onデータ182Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ183", DbType="VarChar(50)")]
		public string データ183
		{
			get
			{
				return this._データ183;
			}
			set
			{
				if ((this._データ183 != value))
				{
					this.Onデータ183Changing(value);
					this.SendPropertyChanging();
					this._データ183 = value;
					this.SendPropertyChanged("データ183");
					this.Onデータ183Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ184", DbType="VarChar(50)")]
		public string データ184
		{
			get
			{
				return this._データ184;
			}
			set
			{
				if ((this._データ184 != value))
				{
					this.Onデータ184Changing(value);
					this.SendPropertyChanging();
					this._データ184 = value;
					this.SendPropertyChanged("データ184");
					this.Onデータ184Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ185", DbType="VarChar(50)")]
		public string データ185
		{
			get
			{
				return this._データ185;
			}
			set
			{
				if ((this._データ185 != value))
				{
					this.Onデータ185Changing(value);
					this.SendPropertyChanging();
					this._データ185 = value;
					this.SendPropertyChanged("データ185");
					this.Onデータ185Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ186", DbType="VarChar(50)")]
		public string データ186
		{
			get
			{
				return this._データ186;
			}
			set
			{
				if ((this._データ186 != value))
				{
					this.Onデータ186Changing(value);
					this.SendPropertyChanging();
					this._データ186 = value;
					this.SendPropertyChanged("データ186");
					this.Onデータ186Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ187", DbType="VarChar(50)")]
		public string データ187
		{
			get
			{
				return this._データ187;
			}
			set
			{
				if ((this._データ187 != value))
				{
					this.Onデータ187Changing(value);
					this.SendPropertyChanging();
					this._データ187 = value;
					this.SendPropertyChanged("データ187");
					this.Onデータ187Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ188", DbType="VarChar(50)")]
		public string データ188
		{
			get
			{
				return this._データ188;
			}
			set
			{
				if ((this._データ188 != value))
				{
					this.Onデータ188Changing(value);
					this.SendPropertyChanging();
					this._データ188 = value;
					this.SendPropertyChanged("データ188");
					this.Onデータ188Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ189", DbType="VarChar(50)")]
		public string データ189
		{
			get
			{
				return this._データ189;
			}
			set
			{
				if ((this._データ189 != value))
				{
					this.Onデータ189Changing(value);
					this.SendPropertyChanging();
					this._データ189 = value;
					this.SendPropertyChanged("データ189");
					this.Onデータ189Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ190", DbType="VarChar(50)")]
		public string データ190
		{
			get
			{
				return this._データ190;
			}
			set
			{
				if ((this._データ190 != value))
				{
					this.Onデータ190Changing(value);
					this.SendPropertyChanging();
					this._データ190 = value;
					this.SendPropertyChanged("データ190");
					this.Onデータ190Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ191", DbType="VarChar(50)")]
		public string データ191
		{
			get
			{
				return this._データ191;
			}
			set
			{
				if ((this._データ191 != value))
				{
					this.Onデータ191Changing(value);
					this.SendPropertyChanging();
					this._データ191 = value;
					this.SendPropertyChanged("データ191");
					this.Onデータ191Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ192", DbType="VarChar(50)")]
		public string データ192
		{
			get
			{
				return this._データ192;
			}
			set
			{
				if ((this._データ192 != value))
				{
					this.Onデータ192Changing(value);
					this.SendPropertyChanging();
					this._データ192 = value;
					this.SendPropertyChanged("データ192");
					this.Onデータ192Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ193", DbType="VarChar(50)")]
		public string データ193
		{
			get
			{
				return this._データ193;
			}
			set
			{
				if ((this._データ193 != value))
				{
					this.Onデータ193Changing(value);
					this.SendPropertyChanging();
					this._データ193 = value;
					this.SendPropertyChanged("データ193");
					this.Onデータ193Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ194", DbType="VarChar(50)")]
		public string データ194
		{
			get
			{
				return this._データ194;
			}
			set
			{
				if ((this._データ194 != value))
				{
					this.Onデータ194Changing(value);
					this.SendPropertyChanging();
					this._データ194 = value;
					this.SendPropertyChanged("データ194");
					this.Onデータ194Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ195", DbType="VarChar(50)")]
		public string データ195
		{
			get
			{
				return this._データ195;
			}
			set
			{
				if ((this._データ195 != value))
				{
					this.Onデータ195Changing(value);
					this.SendPropertyChanging();
					this._データ195 = value;
					this.SendPropertyChanged("データ195");
					this.Onデータ195Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ196", DbType="VarChar(50)")]
		public string データ196
		{
			get
			{
				return this._データ196;
			}
			set
			{
				if ((this._データ196 != value))
				{
					this.Onデータ196Changing(value);
					this.SendPropertyChanging();
					this._データ196 = value;
					this.SendPropertyChanged("データ196");
					this.Onデータ196Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ197", DbType="VarChar(50)")]
		public string データ197
		{
			get
			{
				return this._データ197;
			}
			set
			{
				if ((this._データ197 != value))
				{
					this.Onデータ197Changing(value);
					this.SendPropertyChanging();
					this._データ197 = value;
					this.SendPropertyChanged("データ197");
					this.Onデータ197Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ198", DbType="VarChar(50)")]
		public string データ198
		{
			get
			{
				return this._データ198;
			}
			set
			{
				if ((this._データ198 != value))
				{
					this.Onデータ198Changing(value);
					this.SendPropertyChanging();
					this._データ198 = value;
					this.SendPropertyChanged("データ198");
					this.Onデータ198Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ199", DbType="VarChar(50)")]
		public string データ199
		{
			get
			{
				return this._データ199;
			}
			set
			{
				if ((this._データ199 != value))
				{
					this.Onデータ199Changing(value);
					this.SendPropertyChanging();
					this._データ199 = value;
					this.SendPropertyChanged("データ199");
					this.Onデータ199Changed();
				}
			}
		}
		
		/// <summary>
		/// Highest numbered data column; a value for any position beyond 200 has no column on this
		/// object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_データ200", DbType="VarChar(50)")]
		public string データ200
		{
			get
			{
				return this._データ200;
			}
			set
			{
				if ((this._データ200 != value))
				{
					this.Onデータ200Changing(value);
					this.SendPropertyChanging();
					this._データ200 = value;
					this.SendPropertyChanged("データ200");
					this.Onデータ200Changed();
				}
			}
		}
		
		/// <summary>
		/// Raised before each effective change. Because the class implements
		/// INotifyPropertyChanging, a LINQ to SQL DataContext can subscribe here and copy an
		/// object's original values only when a change is announced, instead of keeping a copy of
		/// every tracked object up front.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after each effective change with the property name. Data-binding listeners can
		/// use that name to refresh only the affected column.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging with the shared empty-name arguments, or does nothing when there
		/// are no handlers. It is protected and virtual, so a derived class can intercept the
		/// change notice of all 207 properties in one place.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// A null event field means no handler is attached.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a new PropertyChangedEventArgs on each raise, but only when a handler exists, so
		/// objects nobody listens to allocate nothing per change. The name comes from the literal
		/// in the calling setter.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Handlers run synchronously on the caller's thread, before the setter goes on to
				// its Changed hook.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
