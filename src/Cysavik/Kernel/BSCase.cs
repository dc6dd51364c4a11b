/*
 * Holds one test case as a node of a case tree: a request text to look for in received bytes, up
 * to three response channels, a script, send timings and edit snapshot fields. Match slides the
 * encoded request across a byte range. Parse, GetUnitData, SetUnitData, Acquire and Update walk a
 * format string in which each unit character says how len bytes are read or written, and a split
 * character either resets or skips the offset. Ids come from one static counter shared by every
 * case; ReserveId moves it past loaded ids, and AttachTo and Detach renumber siblings and move
 * children so parent ids keep pointing at live cases. BSCaseCategory is a separate id and name
 * pair that can announce property changes.
 */
using System;
using Scripting;
using System.Text;
using System.Globalization;

namespace Cysavik.Kernel
{
    /// <summary>
    /// 测试用例类
    /// </summary>
    [Serializable ]
    public class BSCase : BSTree<BSCase >
	{
        /// <summary>
        /// 无限循环
        /// </summary>
        public const int BSCASE_LOOPS_INFINITE = 0;

        /// <summary>
        /// 准备三个输出通道
        /// </summary>
        public const int BSCASE_RESPOND_COUNT = 3;

        /// <summary>
        /// 根节点ID
        /// </summary>
        public const int BSCASE_ROOT_PARENTID = 0;    //根节点PateID

        /// <summary>
        /// Shared by all cases in the process and only ever raised, through ReserveId, NextId and
        /// the id assignment inside AttachTo.
        /// </summary>
        private static int _lastId;     //全局方案序列

        /// <summary>
        /// 缺省构造
        /// </summary>
        public BSCase()
        {
        }

        /// <summary>
        /// 复制构造，不复制链表节点关系
        /// </summary>
        /// <param name="c">源方案</param>
        public BSCase(BSCase c)
        {
            // A null source leaves every field at its default, with three empty response slots.
            if (c != null)
                c.CopyTo(this);
        }

        /// <summary>
        /// 全局序列越过已用的方案ID，装载后新方案不会重号
        /// </summary>
        /// <param name="id">已用的方案ID</param>
        internal static void ReserveId(int id)
        {
            // Keeps the largest id seen, so ids 3, 9 and 5 reported during a load leave the
            // counter at 9, and the next NextId yields 10; a smaller id changes nothing.
            if (id > _lastId)
                _lastId = id;
        }

        /// <summary>
        /// 全局序列的下一个方案ID
        /// </summary>
        /// <returns>新的方案ID</returns>
        internal static int NextId()
        {
            // Pre-increment: the counter is advanced first and the new value returned, so this
            // method and AttachTo never hand out the same value twice.
            return ++_lastId;
        }

		#region Properties
        private int _parentId;			//父节点ID
        private int _id;				//测试方案ID
		/// <summary>
		/// 序列号，在测试方案即在分类中保持唯一，自动剩余维护
		/// </summary>
        public int Id
        {
            get { return _id; }
            set { this._id = value; }
        }
        /// <summary>
        /// 所属分类ID
        /// </summary>
        public int ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        private int _CategoryId;		//分组

        /// <summary>
        /// 所属分组编号
        /// </summary>
        public int CategoryId
        {
            get { return _CategoryId; }
            set { _CategoryId = value; }
        }
        private string _name;
        /// <summary>
        /// 测试方案的名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private BSCaseType _type;
        /// <summary>
        /// 测试方案类型：一个测试方案
        /// </summary>
        public BSCaseType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private BSCaseMode _mode;
        /// <summary>
        /// 匹配模式：完美、模糊
        /// </summary>
        public BSCaseMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        private string _Request;           //匹配输入
        /// <summary>
        /// 用于匹配的请求输入，支持多种形式
        /// </summary>
        public string Request
        {
            get { return _Request; }
            set { _Request = value; }
        }

        /// <summary>
        /// Starts with BSCASE_RESPOND_COUNT null slots; the setter accepts any array, and Update
        /// checks for null and for the array length, while SetRespond bounds the index by the
        /// constant.
        /// </summary>
        private string[] _Respond = new string[BSCASE_RESPOND_COUNT]; //应答输出，可以是多通道
        /// <summary>
        /// 测试应答输出，可以是多个通道输出
        /// </summary>
        public string[] Respond
        {
            get { return _Respond; }
            set { _Respond = value; }
        }

        private int _RespondIndex;        //默认输出通道
        /// <summary>
        /// 默认应答输出通道，主要用在脚本程序中，动态指定
        /// </summary>
        public int RespondIndex
        {
            get { return _RespondIndex; }
            set { _RespondIndex = value; }
        }

        private BSScriptLanguage _ScriptLanguage;               //脚本
        /// <summary>
        /// 脚本语言
        /// </summary>
        public BSScriptLanguage ScriptLanguage
        {
            get { return _ScriptLanguage; }
            set { _ScriptLanguage = value; }
        }

        private string _script;         //脚本
        /// <summary>
        /// 脚本内容
        /// </summary>
        public string Script
        {
            get { return _script; }
            set { _script = value; }
        }

        /// <summary>
        /// Excluded from binary serialization here and from XML through the attribute on the
        /// property, so a deserialized case has no runner until one is assigned.
        /// </summary>
        [NonSerialized]
        private ScriptRunner _scriptHost;           //脚本主体
        /// <summary>
        /// 脚本主体
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        internal ScriptRunner ScriptHost
        {
            get { return _scriptHost; }
            set { _scriptHost = value; }
        }

        private bool _Active;
        /// <summary>
        /// 启用标志
        /// </summary>
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }

        private int _ByteInterval;
        /// <summary>
        /// 字节之间的发送时间间隔
        /// </summary>
        public int ByteInterval
        {
            get { return _ByteInterval; }
            set { _ByteInterval = value; }
        }

        private int _FrameInterval;
        /// <summary>
        /// 数据帧之间的发送时间间隔
        /// </summary>
        public int FrameInterval
        {
            get { return _FrameInterval; }
            set { _FrameInterval = value; }
        }

        private int _CaseInterval;
        /// <summary>
        /// 测试用例之间的发送时间间隔
        /// </summary>
        public int CaseInterval
        {
            get { return _CaseInterval; }
            set { _CaseInterval = value; }
        }

        private int _loops;
        /// <summary>
        /// 循环次数，0为无限循环
        /// </summary>
        public int Loops
        {
            get { return _loops; }
            set { _loops = value; }
        }

        private int _timeOut;
        /// <summary>
        /// 超时时间，为0时不处理
        /// </summary>
        public int Timeout
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        private string _description;
		/// <summary>
		/// 备注和说明，可以为空
		/// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _oldName;
        /// <summary>
        /// 编辑前的名称，供取消时恢复
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string OldName
        {
            get { return _oldName; }
            set { _oldName = value; }
        }

        private bool _oldActive;
        /// <summary>
        /// 编辑前的启用标志，供取消时恢复
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool OldActive
        {
            get { return _oldActive; }
            set { _oldActive = value; }
        }

		#endregion Properties

		/// <summary>
		/// 开始编辑：保存名称和启用标志供取消时恢复；保留变量（名称不分大小写）改为规范名称并强制启用
		/// </summary>
		/// <returns>名称可否修改</returns>
        public bool BeginEdit()
        {
            // Ordinal, case-insensitive comparison with the reserved variable name, so a name that
            // differs only in letter case counts as that variable.
            bool editable = !string.Equals(Name, BSConstants.StringVariableName, StringComparison.OrdinalIgnoreCase);
            if (!editable)
            {
                // The reserved variable is rewritten to the exact spelling of the constant and
                // forced on before the snapshot, so a later CancelEdit restores the normalized
                // name and the active state, not the user's spelling.
                Name = BSConstants.StringVariableName;
                Active = true;
            }
            OldName = Name;
            OldActive = Active;
            // False tells the caller the name is the reserved one and must not be edited.
            return editable;
        }

		/// <summary>
		/// 取消编辑：恢复开始编辑时的名称和启用标志
		/// </summary>
        public void CancelEdit()
        {
            // Restores whatever BeginEdit saved; without a prior BeginEdit this writes the default
            // null name and a false flag.
            Name = OldName;
            Active = OldActive;
        }

		/// <summary>
		/// 新建案例变量
		/// </summary>
		/// <param name="active">启用标志</param>
		/// <returns>案例变量</returns>
        public static BSCase Variable(bool active)
        {
            // Builds the variable subtype with its default constructor; only Active is set here.
            return new BSCaseVariable() { Active = active };
        }

		/// <summary>
		/// 通知属性改变
		/// </summary>
		/// <param name="name">属性名</param>
        public void NotifyChanges(string name)
        {
            // Forwards the name to OnPropertyChanged inherited from the base tree type, so callers
            // can refresh bindings after writing fields directly.
            OnPropertyChanged(name);
        }

		/// <summary>
		/// 方案匹配
		/// </summary>
		/// <param name="data">准备匹配的数据包</param>
		/// <param name="index">起始位置</param>
		/// <param name="len">数据长度</param>
		/// <param name="matchIndex">匹配位置</param>
		/// <param name="matchLen">匹配长度</param>
		/// <returns>匹配结果</returns>
        public BSCaseMatchResult Match(Byte[] data, Int32 index, Int32 len, out Int32 matchIndex, out Int32 matchLen)
        {
            // The out values are reset first, so every early return reports no position and zero
            // length.
            matchIndex = -1;
            matchLen = 0;
            // A null or empty request never matches; a negative len leaves no window to test.
            if (data == null || index < 0 || String.IsNullOrEmpty(_Request))
                return BSCaseMatchResult.NoMatch;

            //用配对的字符串进行匹配
            Byte[] request = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312).GetBytes(_Request);
            int n = request.Length;
            // end bounds the window by both the requested length and the array. Example: a 5-byte
            // request, index 2, len 10 and data of length 8 give end 8, so only k = 2 and k = 3
            // are tried.
            int end = Math.Min(index + len, data.Length);

            for (int k = index; k + n <= end; k++)
            {
                // CompareBytes returns the number of leading equal bytes, so only full n-byte
                // agreement counts and the first such position wins; a 2-byte request found at 4
                // and at 9 reports matchIndex 4 and matchLen 2.
                if (this.CompareBytes(data, k, n) == n)
                {
                    matchIndex = k;
                    matchLen = n;
                    return BSCaseMatchResult.Matched;
                }
            }
            return BSCaseMatchResult.NoMatch;
        }

		/// <summary>
		/// 方案匹配
		/// </summary>
		/// <param name="data">准备匹配的数据包</param>
		/// <param name="index">起始位置</param>
		/// <param name="len">数据长度</param>
		/// <returns>匹配结果</returns>
        public BSCaseMatchResult Match(Byte[] data,Int32 index,Int32 len)
        {
            int a;
            int b;
            // Keeps only the result and discards the position and length.
            return this.Match(data, index, len, out a, out b);
        }
        /// <summary>
		///  获取采集数据
		/// </summary>
		/// <param name="data">数据帧</param>
		/// <param name="len">单元长度</param>
		/// <param name="format">数据的切片方法：整体，分片，元素</param>
		/// <returns>是否成功的标志：数据帧中的分析元素个数</returns>
		public Int32 Acquire(Byte[] data, Int32 len, String format)
		{
			//不带格式置空包
			if (data == null || format == null || len == 0)
				return 0;

			//获取采集个数
			Int32 count = 0; //数据计数器
			// Counts units from index 0 until GetUnitData returns null, so the result is the
			// number of recognised unit characters in format; data must be long enough for each
			// unit, since GetUnitData copies len bytes per unit.
			while (GetUnitData(data, len, format, count) != null)
				count++;

			return count;
		}

		/// <summary>
		/// 更新分析，只是更新输出数据，匹配由脚本定义
		/// </summary>
		/// <param name="data">输入数据</param>
		/// <param name="len">数据长度</param>
		/// <param name="format">格式</param>
		/// <returns></returns>
		public Int32 Update(Byte[] data, Int32 len, String format)
		{
			//不带格式置空包
			if (data == null || format == null || len == 0)
				return 0;

			//更新输出通道
			Int32 count = 0; //数据计数器
			// Fills channels 0, 1 and 2 in order with the text of units 0, 1 and 2, stopping at
			// the array end or the first absent unit; channels past the returned count keep their
			// old text.
			while (_Respond != null && count < _Respond.Length && GetUnitData(data, len, format, count) != null)
			{
				_Respond[count] = Parse(data, len, format, count);
				count++;
			}

			return count;
		}
		/// <summary>
		/// 解析数据，
		/// </summary>
		/// <param name="data">数据包</param>
		/// <param name="len">单元长度</param>
		/// <param name="format">格式</param>
		/// <returns></returns>
        public String Parse(Byte[] data, Int32 len, String format)
        {
            // Joins the units with a single space.
            return Parse(data, len, format, " ");
        }

		/// <summary>
		/// 解析数据，
		/// </summary>
		/// <param name="data">数据包</param>
		/// <param name="len">单元长度</param>
		/// <param name="format">格式</param>
		/// <param name="unitSepeator">单元分隔符</param>
		/// <returns></returns>
		public String Parse(Byte[] data, Int32 len, String format, String unitSepeator)
		{
			if (data != null && format != null)
			{
				// The format is encoded with the BSCODEPAGE_GB2312 code page and scanned byte by
				// byte; idx is the read offset into data and starts at 0.
				Byte[] f = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312).GetBytes(format);
				int idx = 0;
				String txt = "";
				for (int i = 0; i < f.Length; i++)
				{
					if (f[i] == TSCommonStatement.BSFORMAT_SPLIT_CHAR)
					{
						// Example with len 2 and a format of unit, unit, split, unit: the units
						// read bytes 0-1 and 2-3, the split at position 2 skips two bytes, and the
						// third unit reads bytes 6-7. A split at position 0 or 1 only resets idx
						// to 0, so a split right after a first unit makes the next unit reread
						// bytes 0-1.
						if (i < 2)
							idx = 0;
						else
							idx += len;
					}
					else
					{
						// Each branch reads exactly len bytes at idx; a unit running past the end
						// of data makes the decoder or BitConverter throw.
						String unit = null;
						//字符解析，数据偏移后统一为Unicode编码
						if (f[i] == CodeFormat.ANSI)
							//ANSI文本
							unit = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage).GetString(data, idx, len);
						else if (f[i] == CodeFormat.Unicode)
							//Unicode文本,[高位][低位]
							unit = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_UNICODE).GetString(data, idx, len);
						else if (f[i] == CodeFormat.Unicode_BE)
							//Unicode_BE文本，转成低位Unicode，方便C#
							unit = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_UNICODE_BE).GetString(data, idx, len);
						else if (f[i] == CodeFormat.UTF8)
							//UTF-8文本
							unit = Encoding.UTF8.GetString(data, idx, len);
						else if (f[i] == CodeFormat.Hex)
						{
							//Hex文本
							unit = System.BitConverter.ToString(data, idx, len);
						}
						else if (f[i] == CodeFormat.IEEE32)
						{
							//浮点
							if (len == 4)
							{
								// Reads four bytes in the machine's byte order; any other len
								// gives the invalid marker instead of a number.
								Single s = BitConverter.ToSingle(data, idx);
								unit = s.ToString();
							}
							else
							{
								unit = "<非法>";
							}
						}
						else if (f[i] == CodeFormat.INT)
						{
							//整数：有符号正整数
							if (len == 4)
							{
								// Four bytes read as a signed 32-bit value in machine byte order.
								Int32 s = BitConverter.ToInt32(data, idx);
								unit = s.ToString();
							}
							else if (len == 2)
							{
								//截取成16位整数
								Int32 s = BitConverter.ToUInt16(data, idx);
								// Reinterprets the unsigned 16-bit read as signed: 65535 becomes
								// -1 and 32768 becomes -32768, while 0 to 32767 stay as they are.
								if (s > Int16.MaxValue)
									s -= UInt16.MaxValue + 1;
								unit = s.ToString();
							}
							else if (len == 1)
							{
								// A single byte is shown unsigned, from 0 to 255.
								unit = ((Int32)data[idx]).ToString();
							}
							else
							{
								//大数字
								Byte[] ba = new Byte[40];
								// Other lengths are copied into a zero-filled 40-byte buffer and
								// read as a little-endian BigInteger; the zero top bytes keep the
								// value non-negative, so the three bytes 01 00 80 give 8388609. A
								// len above 40 makes the copy throw.
								System.Array.Copy(data, idx, ba, 0, len);
								unit = new System.Numerics.BigInteger(ba).ToString();
							}
						}
						else
						{
							// A format character outside the known codes still consumes len bytes
							// and shows as the invalid marker.
							unit = "<非法>";
						}

						//风格已经处理
						txt += ((24 & f[i]) != 0) ? unit + unitSepeator : unit;
						// Moves past the decoded unit, so units lie end to end unless a split
						// character intervenes.
						idx += len;

					}
				}
				//去掉后一个分割
				if (unitSepeator.Length > 0 && (txt.Length > unitSepeator.Length))
					return txt.Substring(0, txt.Length - unitSepeator.Length);
				else
					return txt;
			}

			// Null data or format gives an empty string here, whereas the single-unit Parse gives
			// the invalid marker.
			return "";

		}
		/// <summary>
		/// 解析数据，
		/// </summary>
		/// <param name="data">数据包</param>
		/// <param name="len">单元长度</param>
		/// <param name="format">格式</param>
		/// <param name="unitIndex">单元序列号</param>
		/// <returns></returns>
		public String Parse(Byte[] data, Int32 len, String format, Int32 unitIndex)
		{
			if (data != null && format != null)
			{
				// Walks the format exactly like the joining Parse, but j counts every non-split
				// character, so unitIndex 2 selects the third unit character whatever its code.
				Byte[] f = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312).GetBytes(format);
				int idx = 0;
				int c = TSCommonStatement.BSFORMAT_SPLIT_CHAR;
				int j = 0;
				for (int i = 0; i < f.Length; i++)
				{
					if (f[i] == c)
					{
						if (i < 2)
							idx = 0;
						else
							idx += len;
					}
					else
					{
						// Only the selected unit is decoded; earlier ones just move idx by len, so
						// data only has to reach the end of that unit.
						if (unitIndex == j)
						{
							String unit;
							//字符解析，数据偏移后统一为Unicode编码
							if (f[i] == CodeFormat.ANSI)
								//ANSI文本
								unit = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage).GetString(data, idx, len);
							else if (f[i] == CodeFormat.Unicode)
								//Unicode文本
								unit = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_UNICODE).GetString(data, idx, len);
							else if (f[i] == CodeFormat.Unicode_BE)
								//Unicode文本
								unit = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_UNICODE_BE).GetString(data, idx, len);
							else if (f[i] == CodeFormat.UTF8)
								//UTF-8文本
								unit = Encoding.UTF8.GetString(data, idx, len);
							else if (f[i] == CodeFormat.Hex)
								//Hex文本
								unit = System.BitConverter.ToString(data, idx, len);
							else if (f[i] == CodeFormat.IEEE32)
							{
								if (len == 4)
								{
									//浮点
									unit = BitConverter.ToSingle(data, idx).ToString();
								}
								else
								{
									unit = "<非法>";
								}

							}
							else if (f[i] == CodeFormat.INT)
							{
								if (len == 4)
								{
									//有符号正整数
									unit = BitConverter.ToInt32(data, idx).ToString();
								}
								else if (len == 2)
								{
									//截取成16位整数
									Int32 s = BitConverter.ToUInt16(data, idx);
									// Same signed 16-bit reinterpretation as in the joining Parse.
									if (s > Int16.MaxValue)
										s -= UInt16.MaxValue + 1;
									unit = s.ToString();
								}
								else if (len == 1)
								{
									unit = ((Int32)data[idx]).ToString();
								}
								else
								{
									//大数字
									Byte[] ba = new Byte[40];
									// Same 40-byte limit and non-negative result as in the joining
									// Parse.
									System.Array.Copy(data, idx, ba, 0, len);
									unit = new System.Numerics.BigInteger(ba).ToString();
								}
							}
							else
							{
								unit = "<非法>";
							}

							//风格已经处理
							return unit;
						}
						else
						{
							j++;
						}

						// Skipped units still advance by len, which keeps later units at the
						// offsets the joining Parse uses.
						idx += len;
					}


				}
				// An empty string means unitIndex lies past the last unit; null input gives the
				// invalid marker below instead.
				return "";

			}
			//异常情况
			return "<非法>";
		}
		/// <summary>
		/// 设置应答数据
		/// </summary>
		/// <param name="index">通道</param>
		/// <param name="respond">准备设置的内容</param>
		public void SetRespond(Int32 index, String respond)
		{
			//Respond返回数据处理
			if (index >= 0 && index < BSCASE_RESPOND_COUNT)
				_Respond[index] = respond;
		}

		/// <summary>
		/// 设置分割偏移量
		/// </summary>
		/// <param name="format">需要分局的格式字符串</param>
		/// <param name="unitIndex">分割行号</param>
		/// <param name="unitValue">单元值</param>
		/// <returns>返回分割线型索引号-1：未修改</returns>
		public Int32 SetUnitValue(String format, Int32 unitIndex, String unitValue)
		{
			// Walks format as characters rather than encoded bytes and never reads or writes any
			// data.
			if (format != null)
			{
				int c = TSCommonStatement.BSFORMAT_SPLIT_CHAR;
				int j = 0, idx = 0, i;
				for (i = 0; i < format.Length; i++)
				{
					if (format[i] == c)
					{
						// Here idx counts the split characters after position 1 that come before
						// the unit; it is not a byte offset.
						if (i < 2)
							idx = 0;
						else
							idx++;
					}
					else
					{
						if (unitIndex == j)
							break;
						else
							j++;
					}
				}

				// The loop ends early only through the break, so i below the length means the unit
				// was found.
				if (i < format.Length)
				{
					// Example: for a format of unit, unit, split, unit with unitIndex 2, one
					// counted split precedes the unit, so the result is 0xF1, that is 241; a unit
					// that is not found gives -1.
					return 0xF0 + idx;
				}
				else
				{
					//异常情况
					return -1;
				}
			}

			return -1;
		}
		/// <summary>
		/// 获取分割偏移量
		/// </summary>
		/// <param name="format">需要分局的格式字符串</param>
		/// <param name="unitIndex">分割行号</param>
		/// <returns>返回分割偏移量，"0"：未找到</returns>
		public String GetUnitValue(String format, Int32 unitIndex)
		{
			if (format != null)
			{
				// Same split count as SetUnitValue, but taken over the encoded format bytes and
				// returned as text.
				Byte[] f = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312).GetBytes(format);
				int idx = 0;
				int c = TSCommonStatement.BSFORMAT_SPLIT_CHAR;
				int j = 0, i;
				for (i = 0; i < f.Length; i++)
				{
					if (f[i] == c)
					{
						if (i < 2)
							idx = 0;
						else
							idx++;
					}
					else
					{
						if (unitIndex == j)
							break;
						else
							j++;
					}
				}

				if (i < f.Length)
				{
					// For the third unit of unit, unit, split, unit this returns "1"; a found unit
					// with no counted split before it also returns "0", the same text as not
					// found.
					return idx.ToString();
				}
				else
				{
					//异常情况
					return "0";
				}
			}
			else
				return "0";
		}


		/// <summary>
		/// 分割单元数据
		/// </summary>
		/// <param name="data">待分割数据</param>
		/// <param name="len">单个数据的字节数</param>
		/// <param name="format">格式串</param>
		/// <param name="unitIndex">分割序列号</param>
		/// <returns>返回分割线数据</returns>
		public Byte[] GetUnitData(Byte[] data, Int32 len, String format, Int32 unitIndex)
		{
			if (data != null && format != null)
			{
				Byte[] f = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312).GetBytes(format);
				int idx = 0;
				int c = TSCommonStatement.BSFORMAT_SPLIT_CHAR;
				int j, i;
				int s = 0;
				// buf is a 200-byte scratch area, so a len above 200 throws in the copy; m records
				// whether the unit was found.
				Byte[] buf = new Byte[200];
				Boolean m = false;

				j = 0;
				for (i = 0; i < f.Length; i++)
				{
					// As in Parse, a separator in the first two positions resets the offset and a
					// later one skips len bytes; neither is a unit.
					if (f[i] == c)
					{
						if (i < 2)
							idx = 0;
						else
							idx += len;
						continue;
					}

					if (unitIndex == j)
					{
						// Only the eight listed codes count as units and can be returned; when the
						// selected index meets another character, that character is passed over
						// with its len bytes and the next listed code takes the index.
						if (f[i] == CodeFormat.ANSI || f[i] == CodeFormat.Unicode || f[i] == CodeFormat.Unicode_BE || f[i] == CodeFormat.UTF8 || f[i] == CodeFormat.IEEE32 ||
							f[i] == CodeFormat.INT || f[i] == CodeFormat.LPC || f[i] == CodeFormat.Hex)
						{
							// Copies len bytes from idx; data shorter than idx plus len throws.
							Array.Copy(data, idx, buf, s, len);
							s += len;
							m = true;
							break;
						}
					}
					else
					{
						if (f[i] == CodeFormat.ANSI || f[i] == CodeFormat.Unicode || f[i] == CodeFormat.Unicode_BE || f[i] == CodeFormat.UTF8 || f[i] == CodeFormat.IEEE32 ||
							f[i] == CodeFormat.INT || f[i] == CodeFormat.LPC || f[i] == CodeFormat.Hex)
							j++;
					}

					// Characters that are neither splits nor listed codes still advance idx by
					// len.
					idx += len;
				}

				// Null means the index is past the last listed unit or the input was null; Acquire
				// and Update use this as their stop signal.
				if (m)
				{
					Byte[] t = new Byte[s];

					// Returns a new array of exactly len bytes.
					Array.Copy(buf, 0, t, 0, s);

					return t;
				}
			}

			return null;
		}

		/// <summary>
		/// 修改线型数据
		/// </summary>
		/// <param name="data">待分割数据</param>
		/// <param name="len">单个数据的字节数</param>
		/// <param name="format">格式串</param>
		/// <param name="unitIndex">分割序列号</param>
		/// <param name="unitValue">单元值</param>
		/// <returns>返回分割线型索引号-1：未修改</returns>
		public Int32 SetUnitData(Byte[] data, Int32 len, String format, Int32 unitIndex, String unitValue)
		{

			if (data != null && format != null)
			{
				Byte[] f = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312).GetBytes(format);
				int idx = 0;
				int c = TSCommonStatement.BSFORMAT_SPLIT_CHAR;
				int j, i;

				j = 0;
				for (i = 0; i < f.Length; i++)
				{
					if (f[i] == c)
					{
						if (i < 2)
							idx = 0;
						else
							idx += len;
						continue;
					}

					// Unlike GetUnitData, every non-separator character counts as a unit here.
					if (unitIndex == j)
						break;
					else
						j++;

					idx += len;
				}

				// i below the length means the loop broke on the selected unit, with idx at its
				// first byte.
				if (i < f.Length)
				{
					// Text encoders write unitValue starting at idx, cut at len bytes so the
					// following units stay.
					Byte[] text = null;
					if (f[i] == CodeFormat.ANSI)
						text = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage).GetBytes(unitValue);
					else if (f[i] == CodeFormat.Unicode)
						text = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_UNICODE).GetBytes(unitValue);
					else if (f[i] == CodeFormat.Unicode_BE)
						text = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_UNICODE_BE).GetBytes(unitValue);
					else if (f[i] == CodeFormat.UTF8)
						text = Encoding.UTF8.GetBytes(unitValue);
					else if (f[i] == CodeFormat.IEEE32)
					{
						if (len == 4)
						{
							//浮点
							Single s = Convert.ToSingle(unitValue);
							// Convert parses with the current culture and throws on text that is
							// not a number; the four bytes are written in machine byte order.
							Array.Copy(BitConverter.GetBytes(s), 0, data, idx, 4);
						}
					}
					else if (f[i] == CodeFormat.INT)
					{
						if (len == 4)
						{
							//有符号正整数
							Int32 s = Convert.ToInt32(unitValue);
							// Same parsing rules as the float branch; other INT lengths such as 3
							// write nothing but still return the success value.
							Array.Copy(BitConverter.GetBytes(s), 0, data, idx, 4);
						}
						else if (len == 2)
						{
							//截取成16位整数
							Int32 s = Convert.ToInt32(unitValue);
							// The cast keeps the low 16 bits, so in the default unchecked context
							// -1 is written as the bytes of 65535 and 65536 as zero.
							Array.Copy(BitConverter.GetBytes((UInt16)s), 0, data, idx, 2);
						}
						else if (len == 1)
						{
							// Convert.ToByte throws for values outside 0 to 255.
							data[idx] = Convert.ToByte(Convert.ToInt32(unitValue));
						}
					}
					// Text shorter than len leaves the rest of the unit's bytes as they were; with
					// len 4 and a two-byte UTF-8 value, only the first two bytes change.
					if (text != null)
						Array.Copy(text, 0, data, idx, Math.Min(text.Length, len));

					// Here idx is a byte offset, unlike in SetUnitValue: with len 2, the second
					// unit of a two-unit format starts at byte 2 and yields 0xF2.
					return 0xF0 + idx;
				}
			}

			// -1 for null input or a unitIndex past the last unit.
			return -1;
		}



		/// <summary>
		/// 复制方案属性，不取拷贝方案链表节点关系
		/// </summary>
		/// <param name="des"></param>
        public void CopyTo(BSCase des)
        {
            // Copies settings only; Id, ParentId, CategoryId, the edit snapshot, the script host
            // and the tree links of des stay as they are.
            des._Active = _Active;
            des._name = _name;
            des._Request = _Request;
            des._ScriptLanguage = _ScriptLanguage;
            des._script = _script;
            des._type = _type;
            des._mode = _mode;
            des._ByteInterval = _ByteInterval;
            des._FrameInterval = _FrameInterval;
            des._CaseInterval = _CaseInterval;
            des._loops = _loops;
            des._timeOut = _timeOut;
            des._description = _description;
            // Copies the three strings into des's own array, so the two cases never share one
            // array; both arrays need at least three slots.
            Array.Copy(_Respond, 0, des._Respond, 0, BSCASE_RESPOND_COUNT);
            des._RespondIndex = _RespondIndex;
        }



		/// <summary>
		/// 将测试方案挂子父方案之下，能维护父子关系完整性
		/// </summary>
		/// <param name="des">临时方案</param>
		/// <param name="index">插入索引</param>
		/// <param name="newId">新的方案ID</param>
		public void AttachTo(BSCase des, Int32 index,Int32 newId)
		{
			// A null target or a negative index goes to the throw below instead of attaching.
			if (des != null &&index >= 0)
			{
				Parent = des;
				// The parent link takes the target case's id, so the target must already have its
				// own id. The new id is set before an insert links the following siblings to it.
				_parentId = des._id;
				//准备全局唯一的序列
				if (newId >= 0)
				{
					// A non-negative newId is used as given and the shared counter is not
					// advanced, so a later NextId can hand out the same number unless ReserveId
					// was called for it.
					_id = newId;
				}
				else
				{
					// A negative newId takes the next value from the shared counter, as NextId
					// would.
					_lastId++;
					_id = _lastId;
				}
				// An index at or past the end appends and leaves sibling ids untouched.
				if (index >= des.Children.Count)
				{
					//添加
					des.Children.Add(this);
				}
				else
				{
					//完整继承
					BSCase c;
					// Example: with target id 5, index 1, the counter at 10 and newId -1, this
					// case gets id 11 and parent 5; two following siblings under parent 5 become
					// 12 and 13 under parent 11; then this case is inserted at position 1.
					for (int i = index; i < des.Children.Count; i++)
					{
						//序号继承
						c = des.Children[i];
						// Every following sibling with the same parent gets a fresh counter id and
						// is reparented under this case. It stays in des.Children. A sibling that
						// already holds this case's id throws.
						if (c.ParentId == _parentId)
						{
							if (c.Id == _id)
								throw new Exception("重复的方案ID！");

							//将所有下属方案继承为它的子方案，即将序列号递增
							_lastId++;
							c._id = _lastId;
							c._parentId = _id;
						}
					}

					//插入
					des.Children.Insert(index, this);
				}
			}
			else
			{
				throw new Exception("方案不能挂在子链表中！");
			}
		}
		/// <summary>
		/// 将测试方案挂子父方案之下，能维护父子关系完整性
		/// </summary>
		/// <param name="des">临时方案</param>
		/// <param name="index">插入索引:小于0</param>
		/// <param name="newId">新的方案ID:小于0</param>
		public void AttachTo(System.Collections.ObjectModel.ObservableCollection<BSCase> des, Int32 index, Int32 newId)
		{
			
			// Only places the case in the collection; Id, ParentId and Parent are left unchanged,
			// and a null collection or a negative index throws.
			if (des != null && index >= 0)
			{
				if (index >= des.Count)
				{
					//添加
					des.Add(this);

				}
				else
				{
					//插入
					des.Insert(index, this);
				}
			}
			else
			{
				throw new Exception("方案不能挂在子链表中！");
			}
		}
		/// <summary>
		/// 将测试方案从父方案中移除，能维护父子关系完整性
		/// </summary>
		public void Detach()
        {
            //取代
            BSCase t = null;

            // Parent must be non-null, since its children are enumerated directly.
            foreach (BSCase c in Parent.Children)
            {
                // A sibling with id 2 wins outright as the replacement. Otherwise the last sibling
                // whose id is one above this case's id is taken. The case itself is never taken.
                if (2 == c._id && c != this)
                {
                    t = c;
                    break;
                }
                else if (c._id == this._id + 1)
                    t = c;
            }

            if (t == null)
            {
                foreach (BSCase c in Parent.Children)
                {
                    // Fallback: the first sibling in list order whose id is at least this case's
                    // parent id and below its own id. Example: with id 7, parent 3 and siblings 4
                    // and 6, sibling 4 is taken.
                    if (c._id < this._id && c._id >= this._parentId)
                    {
                        t = c;
                        break;
                    }
                }
            }

            if (t != null)
            {
                //序列号继承
                t._id = _id;
                // The replacement takes over this case's id and parent id, so lookups by those ids
                // now reach the replacement.
                t._parentId = _parentId;
                //层级关系继承
                while (Children.Count > 0)
                {
                    // Each child is reparented to the replacement's new id and moved from this
                    // case to the end of the replacement's children, in their original order.
                    BSCase c = Children[0];
                    c._parentId = t._id;
                    Children.Remove(c);
                    t.Children.Add(c);
                }
            }

            // Removal happens last even when no replacement was found, in which case this case
            // keeps its children.
            Parent.Children.Remove(this);
        }
		/// <summary>
		/// 将测试方案从父方案中移除，能维护父子关系完整性
		/// </summary>
		/// <param name="parent">父方案链表</param>
		public void Detach(System.Collections.ObjectModel.ObservableCollection<BSCase> parent)
		{
			//取代
			BSCase t = null;

			// Same replacement rules as the parameterless Detach, but over the given list instead
			// of Parent.Children; the children that move are still this case's own.
			foreach (BSCase c in parent)
			{
				if (2 == c._id && c != this)
				{
					t = c;
					break;
				}
				else if (c._id == this._id + 1)
					t = c;
			}

			if (t == null)
			{
				foreach (BSCase c in parent)
				{
					if (c._id < this._id && c._id >= this._parentId)
					{
						t = c;
						break;
					}
				}
			}

			if (t != null)
			{
				//序列号继承
				t._id = _id;
				t._parentId = _parentId;
				//层级关系继承
				while (Children.Count > 0)
				{
					BSCase c = Children[0];
					c._parentId = t._id;
					Children.Remove(c);
					t.Children.Add(c);
				}
			}

			// Removes the case from the given list only; Parent is not changed here.
			parent.Remove(this);
		}
		/// <summary>
		/// 克隆方案,链接关系未克隆
		/// </summary>
		/// <returns></returns>
        public BSCase Clone()
        {
            // The copy keeps Id 0 and ParentId 0 until it is attached.
            BSCase c = new BSCase();

            CopyTo(c);

            return c;
        }


		/// <summary>
		/// 精确匹配
		/// </summary>
		/// <param name="data">数据</param>
		/// <param name="offset">数据起始位置</param>
		/// <param name="count">匹配长度</param>
		/// <returns>相同的字节数</returns>
        private Int32 CompareBytes(Byte[] data, Int32 offset, Int32 count)
        {
            // The request is re-encoded on every call, and a null request compares as empty, which
            // gives 0.
            Byte[] request = Encoding.GetEncoding(TSCommonStatement.BSCODEPAGE_GB2312).GetBytes(_Request ?? "");
            Int32 i;
            // Stops at the first differing byte or at whichever comes first of count, the request
            // length and the end of data; the result is the length of the common prefix.
            for (i = 0; i < count && i < request.Length && offset + i < data.Length && request[i] == data[offset + i]; i++)
            {
            }
            return i;

        }


	}

    /// <summary>
    /// 测试案例归类
    /// </summary>
	public class BSCaseCategory : System.ComponentModel.INotifyPropertyChanged
	{
		private Int32 _id;		//分组
		/// <summary>
		/// 案例的编号，非索引，在分类的子方案分类中的一个数
		/// </summary>
		public Int32 Id
		{
			// The setters store the value without raising PropertyChanged; only OnPropertyChanged
			// raises it.
			set { _id = value; }
			get { return _id; }
		}


		private String _name;		//名称
		/// <summary>
		/// 测试方案分类的名称
		/// </summary>
		public String Name
		{
			set { _name = value; }
			get { return _name; }
		}

		/// <summary>
		/// 缺省实例
		/// </summary>
		public BSCaseCategory()
		{
		}

		/// <summary>
		/// 指定编号和名称的实例
		/// </summary>
		public BSCaseCategory(Int32 id, String name)
		{
			_id = id;
			_name = name;
		}

        /// <summary>
        /// 属性改变事件处理
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性改变执行函数
        /// </summary>
        /// <param name="name"></param>
        protected virtual void OnPropertyChanged(string name)
        {
            // Raises the event only when at least one handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

	}
}
