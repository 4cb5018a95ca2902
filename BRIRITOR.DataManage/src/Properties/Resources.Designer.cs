namespace BRIRITOR.DataManage.Properties {
    using System;
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIRITOR.DataManage.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BaseDrawing {
            get {
                object obj = ResourceManager.GetObject("BaseDrawing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap bf {
            get {
                object obj = ResourceManager.GetObject("bf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Exception {
            get {
                object obj = ResourceManager.GetObject("Exception", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Fail {
            get {
                object obj = ResourceManager.GetObject("Fail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 类似 调拨单查询 的本地化字符串。
        /// </summary>
        internal static string H_001 {
            get {
                return ResourceManager.GetString("H_001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 调拨单入库 的本地化字符串。
        /// </summary>
        internal static string H_002 {
            get {
                return ResourceManager.GetString("H_002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 调拨单出库 的本地化字符串。
        /// </summary>
        internal static string H_003 {
            get {
                return ResourceManager.GetString("H_003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 调拨单入库确认 的本地化字符串。
        /// </summary>
        internal static string H_004 {
            get {
                return ResourceManager.GetString("H_004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 调拨单出库复核 的本地化字符串。
        /// </summary>
        internal static string H_005 {
            get {
                return ResourceManager.GetString("H_005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单创建 的本地化字符串。
        /// </summary>
        internal static string H_006 {
            get {
                return ResourceManager.GetString("H_006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单查询 的本地化字符串。
        /// </summary>
        internal static string H_007 {
            get {
                return ResourceManager.GetString("H_007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单编辑 的本地化字符串。
        /// </summary>
        internal static string H_008 {
            get {
                return ResourceManager.GetString("H_008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单删除 的本地化字符串。
        /// </summary>
        internal static string H_009 {
            get {
                return ResourceManager.GetString("H_009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单审核 的本地化字符串。
        /// </summary>
        internal static string H_010 {
            get {
                return ResourceManager.GetString("H_010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单反审核 的本地化字符串。
        /// </summary>
        internal static string H_011 {
            get {
                return ResourceManager.GetString("H_011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单报损 的本地化字符串。
        /// </summary>
        internal static string H_012 {
            get {
                return ResourceManager.GetString("H_012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存盘点单关闭 的本地化字符串。
        /// </summary>
        internal static string H_013 {
            get {
                return ResourceManager.GetString("H_013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库单创建 的本地化字符串。
        /// </summary>
        internal static string H_014 {
            get {
                return ResourceManager.GetString("H_014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库单查询 的本地化字符串。
        /// </summary>
        internal static string H_015 {
            get {
                return ResourceManager.GetString("H_015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库单编辑 的本地化字符串。
        /// </summary>
        internal static string H_016 {
            get {
                return ResourceManager.GetString("H_016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库单删除 的本地化字符串。
        /// </summary>
        internal static string H_017 {
            get {
                return ResourceManager.GetString("H_017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库单打印 的本地化字符串。
        /// </summary>
        internal static string H_018 {
            get {
                return ResourceManager.GetString("H_018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库单确认 的本地化字符串。
        /// </summary>
        internal static string H_019 {
            get {
                return ResourceManager.GetString("H_019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库单关闭 的本地化字符串。
        /// </summary>
        internal static string H_020 {
            get {
                return ResourceManager.GetString("H_020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 商品入库单 的本地化字符串。
        /// </summary>
        internal static string H_021 {
            get {
                return ResourceManager.GetString("H_021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 商品出库单 的本地化字符串。
        /// </summary>
        internal static string H_022 {
            get {
                return ResourceManager.GetString("H_022", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 基本查询 的本地化字符串。
        /// </summary>
        internal static string H_023 {
            get {
                return ResourceManager.GetString("H_023", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 供产销存明细汇总 的本地化字符串。
        /// </summary>
        internal static string H_024 {
            get {
                return ResourceManager.GetString("H_024", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 入库明细汇总 的本地化字符串。
        /// </summary>
        internal static string H_025 {
            get {
                return ResourceManager.GetString("H_025", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 出库明细汇总 的本地化字符串。
        /// </summary>
        internal static string H_026 {
            get {
                return ResourceManager.GetString("H_026", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 出入库统计汇总 的本地化字符串。
        /// </summary>
        internal static string H_027 {
            get {
                return ResourceManager.GetString("H_027", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 金料流水表 的本地化字符串。
        /// </summary>
        internal static string H_028 {
            get {
                return ResourceManager.GetString("H_028", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 生产工作量汇总 的本地化字符串。
        /// </summary>
        internal static string H_029 {
            get {
                return ResourceManager.GetString("H_029", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 生产工作量明细 的本地化字符串。
        /// </summary>
        internal static string H_030 {
            get {
                return ResourceManager.GetString("H_030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 生产领退料明细 的本地化字符串。
        /// </summary>
        internal static string H_031 {
            get {
                return ResourceManager.GetString("H_031", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 生产回炉明细 的本地化字符串。
        /// </summary>
        internal static string H_032 {
            get {
                return ResourceManager.GetString("H_032", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 库存报损明细 的本地化字符串。
        /// </summary>
        internal static string H_033 {
            get {
                return ResourceManager.GetString("H_033", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 小工序流水表 的本地化字符串。
        /// </summary>
        internal static string H_034 {
            get {
                return ResourceManager.GetString("H_034", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 金料变价流水表 的本地化字符串。
        /// </summary>
        internal static string H_035 {
            get {
                return ResourceManager.GetString("H_035", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购退货单创建 的本地化字符串。
        /// </summary>
        internal static string H_201 {
            get {
                return ResourceManager.GetString("H_201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购退货单查询 的本地化字符串。
        /// </summary>
        internal static string H_202 {
            get {
                return ResourceManager.GetString("H_202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购退货单编辑 的本地化字符串。
        /// </summary>
        internal static string H_203 {
            get {
                return ResourceManager.GetString("H_203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购退货单删除 的本地化字符串。
        /// </summary>
        internal static string H_204 {
            get {
                return ResourceManager.GetString("H_204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购退货单审核 的本地化字符串。
        /// </summary>
        internal static string H_205 {
            get {
                return ResourceManager.GetString("H_205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购退货单反审核 的本地化字符串。
        /// </summary>
        internal static string H_206 {
            get {
                return ResourceManager.GetString("H_206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购退货单关闭 的本地化字符串。
        /// </summary>
        internal static string H_207 {
            get {
                return ResourceManager.GetString("H_207", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销售退货单创建 的本地化字符串。
        /// </summary>
        internal static string H_208 {
            get {
                return ResourceManager.GetString("H_208", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销售退货单编辑 的本地化字符串。
        /// </summary>
        internal static string H_209 {
            get {
                return ResourceManager.GetString("H_209", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销售退货单删除 的本地化字符串。
        /// </summary>
        internal static string H_210 {
            get {
                return ResourceManager.GetString("H_210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 采购入库单明细汇总 的本地化字符串。
        /// </summary>
        internal static string H_211 {
            get {
                return ResourceManager.GetString("H_211", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 工序工资录入 的本地化字符串。
        /// </summary>
        internal static string H_250 {
            get {
                return ResourceManager.GetString("H_250", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 工序工资批量调整 的本地化字符串。
        /// </summary>
        internal static string H_251 {
            get {
                return ResourceManager.GetString("H_251", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 工资结算 的本地化字符串。
        /// </summary>
        internal static string H_252 {
            get {
                return ResourceManager.GetString("H_252", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 员工工资统计 的本地化字符串。
        /// </summary>
        internal static string H_253 {
            get {
                return ResourceManager.GetString("H_253", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 批次流水查询 的本地化字符串。
        /// </summary>
        internal static string H_254 {
            get {
                return ResourceManager.GetString("H_254", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 订单金料流水查询 的本地化字符串。
        /// </summary>
        internal static string H_255 {
            get {
                return ResourceManager.GetString("H_255", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 工序原料投入产出统计 的本地化字符串。
        /// </summary>
        internal static string H_256 {
            get {
                return ResourceManager.GetString("H_256", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 工序季度原料投入产出统计 的本地化字符串。
        /// </summary>
        internal static string H_257 {
            get {
                return ResourceManager.GetString("H_257", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 根据批次工时计算员工工资 的本地化字符串。
        /// </summary>
        internal static string H_258 {
            get {
                return ResourceManager.GetString("H_258", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 跨工序投入产出统计 的本地化字符串。
        /// </summary>
        internal static string H_259 {
            get {
                return ResourceManager.GetString("H_259", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 工序计件工资统计表 的本地化字符串。
        /// </summary>
        internal static string H_260 {
            get {
                return ResourceManager.GetString("H_260", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 工资产量统计 的本地化字符串。
        /// </summary>
        internal static string H_261 {
            get {
                return ResourceManager.GetString("H_261", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 员工产量考核统计 的本地化字符串。
        /// </summary>
        internal static string H_262 {
            get {
                return ResourceManager.GetString("H_262", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销退换货单创建 的本地化字符串。
        /// </summary>
        internal static string H_264 {
            get {
                return ResourceManager.GetString("H_264", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销退换货单编辑 的本地化字符串。
        /// </summary>
        internal static string H_265 {
            get {
                return ResourceManager.GetString("H_265", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销退换货单查询 的本地化字符串。
        /// </summary>
        internal static string H_266 {
            get {
                return ResourceManager.GetString("H_266", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销退换货单删除 的本地化字符串。
        /// </summary>
        internal static string H_267 {
            get {
                return ResourceManager.GetString("H_267", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销退换货单审核 的本地化字符串。
        /// </summary>
        internal static string H_268 {
            get {
                return ResourceManager.GetString("H_268", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销退换货单回退 的本地化字符串。
        /// </summary>
        internal static string H_269 {
            get {
                return ResourceManager.GetString("H_269", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 销退明细流水表 的本地化字符串。
        /// </summary>
        internal static string H_270 {
            get {
                return ResourceManager.GetString("H_270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券创建 的本地化字符串。
        /// </summary>
        internal static string H_271 {
            get {
                return ResourceManager.GetString("H_271", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券编辑 的本地化字符串。
        /// </summary>
        internal static string H_272 {
            get {
                return ResourceManager.GetString("H_272", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券查询 的本地化字符串。
        /// </summary>
        internal static string H_273 {
            get {
                return ResourceManager.GetString("H_273", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券删除 的本地化字符串。
        /// </summary>
        internal static string H_274 {
            get {
                return ResourceManager.GetString("H_274", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券审核 的本地化字符串。
        /// </summary>
        internal static string H_275 {
            get {
                return ResourceManager.GetString("H_275", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券反审核 的本地化字符串。
        /// </summary>
        internal static string H_276 {
            get {
                return ResourceManager.GetString("H_276", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券作废 的本地化字符串。
        /// </summary>
        internal static string H_277 {
            get {
                return ResourceManager.GetString("H_277", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 退料券撤销审核 的本地化字符串。
        /// </summary>
        internal static string H_278 {
            get {
                return ResourceManager.GetString("H_278", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单创建 的本地化字符串。
        /// </summary>
        internal static string H_279 {
            get {
                return ResourceManager.GetString("H_279", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单编辑 的本地化字符串。
        /// </summary>
        internal static string H_280 {
            get {
                return ResourceManager.GetString("H_280", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单查询 的本地化字符串。
        /// </summary>
        internal static string H_281 {
            get {
                return ResourceManager.GetString("H_281", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单删除 的本地化字符串。
        /// </summary>
        internal static string H_282 {
            get {
                return ResourceManager.GetString("H_282", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单审核 的本地化字符串。
        /// </summary>
        internal static string H_283 {
            get {
                return ResourceManager.GetString("H_283", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单反审核 的本地化字符串。
        /// </summary>
        internal static string H_284 {
            get {
                return ResourceManager.GetString("H_284", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单作废 的本地化字符串。
        /// </summary>
        internal static string H_285 {
            get {
                return ResourceManager.GetString("H_285", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单撤销审核 的本地化字符串。
        /// </summary>
        internal static string H_286 {
            get {
                return ResourceManager.GetString("H_286", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 废料单明细流水表 的本地化字符串。
        /// </summary>
        internal static string H_287 {
            get {
                return ResourceManager.GetString("H_287", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 跨工序投入产出统计（按日期） 的本地化字符串。
        /// </summary>
        internal static string H_288 {
            get {
                return ResourceManager.GetString("H_288", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap hf {
            get {
                object obj = ResourceManager.GetObject("hf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Log {
            get {
                object obj = ResourceManager.GetObject("Log", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap MyMain {
            get {
                object obj = ResourceManager.GetObject("MyMain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Normal {
            get {
                object obj = ResourceManager.GetObject("Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   查找 类似 System.Drawing.Bitmap 的 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Success {
            get {
                object obj = ResourceManager.GetObject("Success", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
