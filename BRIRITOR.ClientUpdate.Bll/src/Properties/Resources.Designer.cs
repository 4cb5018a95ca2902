namespace BRIRITOR.ClientUpdate.Bll.Properties {
    using System.Reflection;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static string H_001 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_001", resourceCulture);
            }
        }
        
        internal static string H_002 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_002", resourceCulture);
            }
        }
        
        internal static string H_003 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_003", resourceCulture);
            }
        }
        
        internal static string H_004 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_004", resourceCulture);
            }
        }
        
        internal static string H_005 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_005", resourceCulture);
            }
        }
        
        internal static string H_006 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_006", resourceCulture);
            }
        }
        
        internal static string H_007 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_007", resourceCulture);
            }
        }
        
        internal static string H_008 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_008", resourceCulture);
            }
        }
        
        internal static string H_009 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_009", resourceCulture);
            }
        }
        
        internal static string H_010 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_010", resourceCulture);
            }
        }
        
        internal static string H_011 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_011", resourceCulture);
            }
        }
        
        internal static string H_012 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_012", resourceCulture);
            }
        }
        
        internal static string H_013 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_013", resourceCulture);
            }
        }
        
        internal static string H_014 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_014", resourceCulture);
            }
        }
        
        internal static string H_015 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_015", resourceCulture);
            }
        }
        
        internal static string H_016 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_016", resourceCulture);
            }
        }
        
        internal static string H_017 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_017", resourceCulture);
            }
        }
        
        internal static string H_018 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_018", resourceCulture);
            }
        }
        
        internal static string H_019 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_019", resourceCulture);
            }
        }
        
        internal static string H_020 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_020", resourceCulture);
            }
        }
        
        internal static string H_021 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_021", resourceCulture);
            }
        }
        
        internal static string H_022 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_022", resourceCulture);
            }
        }
        
        internal static string H_023 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_023", resourceCulture);
            }
        }
        
        internal static string H_024 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_024", resourceCulture);
            }
        }
        
        internal static string H_025 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_025", resourceCulture);
            }
        }
        
        internal static string H_026 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_026", resourceCulture);
            }
        }
        
        internal static string H_027 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_027", resourceCulture);
            }
        }
        
        internal static string H_028 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_028", resourceCulture);
            }
        }
        
        internal static string H_031 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_031", resourceCulture);
            }
        }
        
        internal static string H_032 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_032", resourceCulture);
            }
        }
        
        internal static string H_033 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_033", resourceCulture);
            }
        }
        
        internal static string H_034 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_034", resourceCulture);
            }
        }
        
        internal static string H_035 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_035", resourceCulture);
            }
        }
        
        internal static string H_117 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_117", resourceCulture);
            }
        }
        
        internal static string H_132 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_132", resourceCulture);
            }
        }
        
        internal static string H_133 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_133", resourceCulture);
            }
        }
        
        internal static string H_134 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_134", resourceCulture);
            }
        }
        
        internal static string H_135 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_135", resourceCulture);
            }
        }
        
        internal static string H_301 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_301", resourceCulture);
            }
        }
        
        internal static string H_302 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_302", resourceCulture);
            }
        }
        
        internal static string H_303 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_303", resourceCulture);
            }
        }
        
        internal static string H_304 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_304", resourceCulture);
            }
        }
        
        internal static string H_305 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_305", resourceCulture);
            }
        }
        
        internal static string H_306 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_306", resourceCulture);
            }
        }
        
        internal static string H_307 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_307", resourceCulture);
            }
        }
        
        internal static string H_308 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_308", resourceCulture);
            }
        }
        
        internal static string H_309 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_309", resourceCulture);
            }
        }
        
        internal static string H_310 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_310", resourceCulture);
            }
        }
        
        internal static string H_311 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_311", resourceCulture);
            }
        }
        
        internal static string H_312 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_312", resourceCulture);
            }
        }
        
        internal static string H_313 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_313", resourceCulture);
            }
        }
        
        internal static string H_314 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_314", resourceCulture);
            }
        }
        
        internal static string H_315 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_315", resourceCulture);
            }
        }
        
        internal static string H_316 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_316", resourceCulture);
            }
        }
        
        internal static string H_317 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_317", resourceCulture);
            }
        }
        
        internal static string H_318 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_318", resourceCulture);
            }
        }
        
        internal static string H_319 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_319", resourceCulture);
            }
        }
        
        internal static string H_320 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_320", resourceCulture);
            }
        }
        
        internal static string H_321 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_321", resourceCulture);
            }
        }
        
        internal static string H_322 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_322", resourceCulture);
            }
        }
        
        internal static string H_323 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_323", resourceCulture);
            }
        }
        
        internal static string H_325 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_325", resourceCulture);
            }
        }
        
        internal static string H_326 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_326", resourceCulture);
            }
        }
        
        internal static string H_327 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_327", resourceCulture);
            }
        }
        
        internal static string H_328 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_328", resourceCulture);
            }
        }
        
        internal static string H_329 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_329", resourceCulture);
            }
        }
        
        internal static string H_330 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_330", resourceCulture);
            }
        }
        
        internal static string H_331 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_331", resourceCulture);
            }
        }
        
        internal static string H_333 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_333", resourceCulture);
            }
        }
        
        internal static string H_334 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_334", resourceCulture);
            }
        }
        
        internal static string H_335 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_335", resourceCulture);
            }
        }
        
        internal static string H_336 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_336", resourceCulture);
            }
        }
        
        internal static string H_337 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_337", resourceCulture);
            }
        }
        
        internal static string H_338 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_338", resourceCulture);
            }
        }
        
        internal static string H_339 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_339", resourceCulture);
            }
        }
        
        internal static string H_340 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_340", resourceCulture);
            }
        }
        
        internal static string H_341 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_341", resourceCulture);
            }
        }
        
        internal static string H_342 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_342", resourceCulture);
            }
        }
        
        internal static string H_343 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_343", resourceCulture);
            }
        }
        
        internal static string H_344 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_344", resourceCulture);
            }
        }
        
        internal static string H_345 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_345", resourceCulture);
            }
        }
        
        internal static string H_402 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_402", resourceCulture);
            }
        }
        
        internal static string H_403 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_403", resourceCulture);
            }
        }
        
        internal static string H_404 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_404", resourceCulture);
            }
        }
        
        internal static string H_405 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_405", resourceCulture);
            }
        }
        
        internal static string H_406 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_406", resourceCulture);
            }
        }
        
        internal static string H_407 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_407", resourceCulture);
            }
        }
        
        internal static string H_408 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_408", resourceCulture);
            }
        }
        
        internal static string H_409 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_409", resourceCulture);
            }
        }
        
        internal static string H_410 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_410", resourceCulture);
            }
        }
        
        internal static string H_451 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_451", resourceCulture);
            }
        }
        
        internal static string H_452 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_452", resourceCulture);
            }
        }
        
        internal static string H_453 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_453", resourceCulture);
            }
        }
        
        internal static string H_454 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_454", resourceCulture);
            }
        }
        
        internal static string H_456 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_456", resourceCulture);
            }
        }
        
        internal static string H_457 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_457", resourceCulture);
            }
        }
        
        internal static string H_458 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_458", resourceCulture);
            }
        }
        
        internal static string H_459 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_459", resourceCulture);
            }
        }
        
        internal static string H_460 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_460", resourceCulture);
            }
        }
        
        internal static string H_461 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_461", resourceCulture);
            }
        }
        
        internal static string H_462 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_462", resourceCulture);
            }
        }
        
        internal static string H_463 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_463", resourceCulture);
            }
        }
        
        internal static string H_464 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_464", resourceCulture);
            }
        }
        
        internal static string H_465 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_465", resourceCulture);
            }
        }
        
        internal static string H_466 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_466", resourceCulture);
            }
        }
        
        internal static string H_467 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_467", resourceCulture);
            }
        }
        
        internal static string H_468 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_468", resourceCulture);
            }
        }
        
        internal static string H_469 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_469", resourceCulture);
            }
        }
        
        internal static string H_470 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_470", resourceCulture);
            }
        }
        
        internal static string H_471 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_471", resourceCulture);
            }
        }
        
        internal static string H_472 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_472", resourceCulture);
            }
        }
        
        internal static string H_473 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_473", resourceCulture);
            }
        }
        
        internal static string H_474 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_474", resourceCulture);
            }
        }
        
        internal static string H_476 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_476", resourceCulture);
            }
        }
        
        internal static string H_477 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_477", resourceCulture);
            }
        }
        
        internal static string H_478 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_478", resourceCulture);
            }
        }
        
        internal static string H_479 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_479", resourceCulture);
            }
        }
        
        internal static string H_480 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_480", resourceCulture);
            }
        }
        
        internal static string H_481 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_481", resourceCulture);
            }
        }
        
        internal static string H_482 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_482", resourceCulture);
            }
        }
        
        internal static string H_483 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_483", resourceCulture);
            }
        }
        
        internal static string H_484 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_484", resourceCulture);
            }
        }
        
        internal static string H_485 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_485", resourceCulture);
            }
        }
        
        internal static string H_486 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_486", resourceCulture);
            }
        }
        
        internal static string H_487 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_487", resourceCulture);
            }
        }
        
        internal static string H_488 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_488", resourceCulture);
            }
        }
        
        internal static string H_489 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_489", resourceCulture);
            }
        }
        
        internal static string H_490 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_490", resourceCulture);
            }
        }
        
        internal static string H_501 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_501", resourceCulture);
            }
        }
        
        internal static string H_502 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_502", resourceCulture);
            }
        }
        
        internal static string H_503 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_503", resourceCulture);
            }
        }
        
        internal static string H_504 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_504", resourceCulture);
            }
        }
        
        internal static string H_505 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_505", resourceCulture);
            }
        }
        
        internal static string H_506 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_506", resourceCulture);
            }
        }
        
        internal static string H_507 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_507", resourceCulture);
            }
        }
        
        internal static string H_508 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_508", resourceCulture);
            }
        }
        
        internal static string H_509 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_509", resourceCulture);
            }
        }
        
        internal static string H_510 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_510", resourceCulture);
            }
        }
        
        internal static string H_511 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_511", resourceCulture);
            }
        }
        
        internal static string H_512 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_512", resourceCulture);
            }
        }
        
        internal static string H_513 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_513", resourceCulture);
            }
        }
        
        internal static string H_514 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_514", resourceCulture);
            }
        }
        
        internal static string H_515 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_515", resourceCulture);
            }
        }
        
        internal static string H_516 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_516", resourceCulture);
            }
        }
        
        internal static string H_517 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_517", resourceCulture);
            }
        }
        
        internal static string H_518 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_518", resourceCulture);
            }
        }
        
        internal static string H_519 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_519", resourceCulture);
            }
        }
        
        internal static string H_520 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_520", resourceCulture);
            }
        }
        
        internal static string H_601 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_601", resourceCulture);
            }
        }
        
        internal static string H_602 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_602", resourceCulture);
            }
        }
        
        internal static string H_603 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_603", resourceCulture);
            }
        }
        
        internal static string H_604 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_604", resourceCulture);
            }
        }
        
        internal static string H_605 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_605", resourceCulture);
            }
        }
        
        internal static string H_606 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_606", resourceCulture);
            }
        }
        
        internal static string H_607 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_607", resourceCulture);
            }
        }
        
        internal static string H_608 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_608", resourceCulture);
            }
        }
        
        internal static string H_609 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_609", resourceCulture);
            }
        }
        
        internal static string E_10011 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("E_10011", resourceCulture);
            }
        }
        
        internal static string H_20215 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_20215", resourceCulture);
            }
        }
        
        internal static string H_564 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("H_564", resourceCulture);
            }
        }
        
        internal static string N_12004 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("N_12004", resourceCulture);
            }
        }
        
        internal static string X_2004 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("X_2004", resourceCulture);
            }
        }
        
        internal static string X_5000 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("X_5000", resourceCulture);
            }
        }
        
        internal static string XmlSele_CreateMapping {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("XmlSele_CreateMapping", resourceCulture);
            }
        }
        
        internal static string XmlSele_SelectMapping {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("XmlSele_SelectMapping", resourceCulture);
            }
        }
        
        internal static string XmlSele_MappingFilter {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ResourceManager.GetString("XmlSele_MappingFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找 BRIRITOR.ClientUpdate.Bll.Properties.Resources 类的本地化字符串。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager i = new global::System.Resources.ResourceManager("BRIRITOR.ClientUpdate.Bll.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = i;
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
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                resourceCulture = value;
            }
        }
    }
}
