namespace BRIRITOR.CysaRel.Manage.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRIRITOR.CysaRel.Manage.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap AddRole {
            get {
                object obj = ResourceManager.GetObject("AddRole", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Close {
            get {
                object obj = ResourceManager.GetObject("Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DefaultUser {
            get {
                object obj = ResourceManager.GetObject("DefaultUser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Delete_Hover {
            get {
                object obj = ResourceManager.GetObject("Delete_Hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Delete_Normal {
            get {
                object obj = ResourceManager.GetObject("Delete_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeleteRole {
            get {
                object obj = ResourceManager.GetObject("DeleteRole", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap End {
            get {
                object obj = ResourceManager.GetObject("End", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap First {
            get {
                object obj = ResourceManager.GetObject("First", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FormSetting {
            get {
                object obj = ResourceManager.GetObject("FormSetting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string H_001 {
            get {
                return ResourceManager.GetString("H_001", resourceCulture);
            }
        }
        
        internal static string H_002 {
            get {
                return ResourceManager.GetString("H_002", resourceCulture);
            }
        }
        
        internal static string H_003 {
            get {
                return ResourceManager.GetString("H_003", resourceCulture);
            }
        }
        
        internal static string H_201 {
            get {
                return ResourceManager.GetString("H_201", resourceCulture);
            }
        }
        
        internal static string H_202 {
            get {
                return ResourceManager.GetString("H_202", resourceCulture);
            }
        }
        
        internal static string H_203 {
            get {
                return ResourceManager.GetString("H_203", resourceCulture);
            }
        }
        
        internal static string H_204 {
            get {
                return ResourceManager.GetString("H_204", resourceCulture);
            }
        }
        
        internal static string H_205 {
            get {
                return ResourceManager.GetString("H_205", resourceCulture);
            }
        }
        
        internal static string H_206 {
            get {
                return ResourceManager.GetString("H_206", resourceCulture);
            }
        }
        
        internal static string H_207 {
            get {
                return ResourceManager.GetString("H_207", resourceCulture);
            }
        }
        
        internal static string H_208 {
            get {
                return ResourceManager.GetString("H_208", resourceCulture);
            }
        }
        
        internal static string H_209 {
            get {
                return ResourceManager.GetString("H_209", resourceCulture);
            }
        }
        
        internal static string H_210 {
            get {
                return ResourceManager.GetString("H_210", resourceCulture);
            }
        }
        
        internal static string H_211 {
            get {
                return ResourceManager.GetString("H_211", resourceCulture);
            }
        }
        
        internal static string H_212 {
            get {
                return ResourceManager.GetString("H_212", resourceCulture);
            }
        }
        
        internal static string H_213 {
            get {
                return ResourceManager.GetString("H_213", resourceCulture);
            }
        }
        
        internal static string H_214 {
            get {
                return ResourceManager.GetString("H_214", resourceCulture);
            }
        }
        
        internal static string H_215 {
            get {
                return ResourceManager.GetString("H_215", resourceCulture);
            }
        }
        
        internal static string H_216 {
            get {
                return ResourceManager.GetString("H_216", resourceCulture);
            }
        }
        
        internal static string H_217 {
            get {
                return ResourceManager.GetString("H_217", resourceCulture);
            }
        }
        
        internal static string H_218 {
            get {
                return ResourceManager.GetString("H_218", resourceCulture);
            }
        }
        
        internal static string H_219 {
            get {
                return ResourceManager.GetString("H_219", resourceCulture);
            }
        }
        
        internal static string H_220 {
            get {
                return ResourceManager.GetString("H_220", resourceCulture);
            }
        }
        
        internal static string H_221 {
            get {
                return ResourceManager.GetString("H_221", resourceCulture);
            }
        }
        
        internal static string H_222 {
            get {
                return ResourceManager.GetString("H_222", resourceCulture);
            }
        }
        
        internal static string H_223 {
            get {
                return ResourceManager.GetString("H_223", resourceCulture);
            }
        }
        
        internal static string H_224 {
            get {
                return ResourceManager.GetString("H_224", resourceCulture);
            }
        }
        
        internal static string H_225 {
            get {
                return ResourceManager.GetString("H_225", resourceCulture);
            }
        }
        
        internal static string H_226 {
            get {
                return ResourceManager.GetString("H_226", resourceCulture);
            }
        }
        
        internal static string H_227 {
            get {
                return ResourceManager.GetString("H_227", resourceCulture);
            }
        }
        
        internal static string H_228 {
            get {
                return ResourceManager.GetString("H_228", resourceCulture);
            }
        }
        
        internal static string H_229 {
            get {
                return ResourceManager.GetString("H_229", resourceCulture);
            }
        }
        
        internal static string H_230 {
            get {
                return ResourceManager.GetString("H_230", resourceCulture);
            }
        }
        
        internal static string H_231 {
            get {
                return ResourceManager.GetString("H_231", resourceCulture);
            }
        }
        
        internal static string H_232 {
            get {
                return ResourceManager.GetString("H_232", resourceCulture);
            }
        }
        
        internal static string H_233 {
            get {
                return ResourceManager.GetString("H_233", resourceCulture);
            }
        }
        
        internal static string H_234 {
            get {
                return ResourceManager.GetString("H_234", resourceCulture);
            }
        }
        
        internal static string H_235 {
            get {
                return ResourceManager.GetString("H_235", resourceCulture);
            }
        }
        
        internal static string H_236 {
            get {
                return ResourceManager.GetString("H_236", resourceCulture);
            }
        }
        
        internal static string H_237 {
            get {
                return ResourceManager.GetString("H_237", resourceCulture);
            }
        }
        
        internal static string H_238 {
            get {
                return ResourceManager.GetString("H_238", resourceCulture);
            }
        }
        
        internal static string H_239 {
            get {
                return ResourceManager.GetString("H_239", resourceCulture);
            }
        }
        
        internal static string H_240 {
            get {
                return ResourceManager.GetString("H_240", resourceCulture);
            }
        }
        
        internal static string H_241 {
            get {
                return ResourceManager.GetString("H_241", resourceCulture);
            }
        }
        
        internal static string H_242 {
            get {
                return ResourceManager.GetString("H_242", resourceCulture);
            }
        }
        
        internal static string H_243 {
            get {
                return ResourceManager.GetString("H_243", resourceCulture);
            }
        }
        
        internal static string H_244 {
            get {
                return ResourceManager.GetString("H_244", resourceCulture);
            }
        }
        
        internal static string H_245 {
            get {
                return ResourceManager.GetString("H_245", resourceCulture);
            }
        }
        
        internal static string H_246 {
            get {
                return ResourceManager.GetString("H_246", resourceCulture);
            }
        }
        
        internal static string H_247 {
            get {
                return ResourceManager.GetString("H_247", resourceCulture);
            }
        }
        
        internal static string H_248 {
            get {
                return ResourceManager.GetString("H_248", resourceCulture);
            }
        }
        
        internal static string H_249 {
            get {
                return ResourceManager.GetString("H_249", resourceCulture);
            }
        }
        
        internal static string H_250 {
            get {
                return ResourceManager.GetString("H_250", resourceCulture);
            }
        }
        
        internal static string H_251 {
            get {
                return ResourceManager.GetString("H_251", resourceCulture);
            }
        }
        
        internal static string H_252 {
            get {
                return ResourceManager.GetString("H_252", resourceCulture);
            }
        }
        
        internal static string H_253 {
            get {
                return ResourceManager.GetString("H_253", resourceCulture);
            }
        }
        
        internal static string H_254 {
            get {
                return ResourceManager.GetString("H_254", resourceCulture);
            }
        }
        
        internal static string H_255 {
            get {
                return ResourceManager.GetString("H_255", resourceCulture);
            }
        }
        
        internal static string H_256 {
            get {
                return ResourceManager.GetString("H_256", resourceCulture);
            }
        }
        
        internal static string H_257 {
            get {
                return ResourceManager.GetString("H_257", resourceCulture);
            }
        }
        
        internal static string H_258 {
            get {
                return ResourceManager.GetString("H_258", resourceCulture);
            }
        }
        
        internal static string H_259 {
            get {
                return ResourceManager.GetString("H_259", resourceCulture);
            }
        }
        
        internal static string H_260 {
            get {
                return ResourceManager.GetString("H_260", resourceCulture);
            }
        }
        
        internal static string H_261 {
            get {
                return ResourceManager.GetString("H_261", resourceCulture);
            }
        }
        
        internal static string H_262 {
            get {
                return ResourceManager.GetString("H_262", resourceCulture);
            }
        }
        
        internal static string H_263 {
            get {
                return ResourceManager.GetString("H_263", resourceCulture);
            }
        }
        
        internal static string H_264 {
            get {
                return ResourceManager.GetString("H_264", resourceCulture);
            }
        }
        
        internal static string H_265 {
            get {
                return ResourceManager.GetString("H_265", resourceCulture);
            }
        }
        
        internal static string H_266 {
            get {
                return ResourceManager.GetString("H_266", resourceCulture);
            }
        }
        
        internal static string H_267 {
            get {
                return ResourceManager.GetString("H_267", resourceCulture);
            }
        }
        
        internal static string H_268 {
            get {
                return ResourceManager.GetString("H_268", resourceCulture);
            }
        }
        
        internal static string H_271 {
            get {
                return ResourceManager.GetString("H_271", resourceCulture);
            }
        }
        
        internal static string H_272 {
            get {
                return ResourceManager.GetString("H_272", resourceCulture);
            }
        }
        
        internal static string H_273 {
            get {
                return ResourceManager.GetString("H_273", resourceCulture);
            }
        }
        
        internal static string H_274 {
            get {
                return ResourceManager.GetString("H_274", resourceCulture);
            }
        }
        
        internal static string H_275 {
            get {
                return ResourceManager.GetString("H_275", resourceCulture);
            }
        }
        
        internal static string H_276 {
            get {
                return ResourceManager.GetString("H_276", resourceCulture);
            }
        }
        
        internal static string H_277 {
            get {
                return ResourceManager.GetString("H_277", resourceCulture);
            }
        }
        
        internal static string H_278 {
            get {
                return ResourceManager.GetString("H_278", resourceCulture);
            }
        }
        
        internal static string H_279 {
            get {
                return ResourceManager.GetString("H_279", resourceCulture);
            }
        }
        
        internal static string H_280 {
            get {
                return ResourceManager.GetString("H_280", resourceCulture);
            }
        }
        
        internal static string H_281 {
            get {
                return ResourceManager.GetString("H_281", resourceCulture);
            }
        }
        
        internal static string H_282 {
            get {
                return ResourceManager.GetString("H_282", resourceCulture);
            }
        }
        
        internal static string H_283 {
            get {
                return ResourceManager.GetString("H_283", resourceCulture);
            }
        }
        
        internal static string H_284 {
            get {
                return ResourceManager.GetString("H_284", resourceCulture);
            }
        }
        
        internal static string H_285 {
            get {
                return ResourceManager.GetString("H_285", resourceCulture);
            }
        }
        
        internal static string H_286 {
            get {
                return ResourceManager.GetString("H_286", resourceCulture);
            }
        }
        
        internal static string H_287 {
            get {
                return ResourceManager.GetString("H_287", resourceCulture);
            }
        }
        
        internal static string H_288 {
            get {
                return ResourceManager.GetString("H_288", resourceCulture);
            }
        }
        
        internal static string H_289 {
            get {
                return ResourceManager.GetString("H_289", resourceCulture);
            }
        }
        
        internal static string H_290 {
            get {
                return ResourceManager.GetString("H_290", resourceCulture);
            }
        }
        
        internal static string H_291 {
            get {
                return ResourceManager.GetString("H_291", resourceCulture);
            }
        }
        
        internal static string H_292 {
            get {
                return ResourceManager.GetString("H_292", resourceCulture);
            }
        }
        
        internal static string H_293 {
            get {
                return ResourceManager.GetString("H_293", resourceCulture);
            }
        }
        
        internal static string H_294 {
            get {
                return ResourceManager.GetString("H_294", resourceCulture);
            }
        }
        
        internal static string H_295 {
            get {
                return ResourceManager.GetString("H_295", resourceCulture);
            }
        }
        
        internal static string H_296 {
            get {
                return ResourceManager.GetString("H_296", resourceCulture);
            }
        }
        
        internal static string H_297 {
            get {
                return ResourceManager.GetString("H_297", resourceCulture);
            }
        }
        
        internal static string H_298 {
            get {
                return ResourceManager.GetString("H_298", resourceCulture);
            }
        }
        
        internal static string H_299 {
            get {
                return ResourceManager.GetString("H_299", resourceCulture);
            }
        }
        
        internal static string H_300 {
            get {
                return ResourceManager.GetString("H_300", resourceCulture);
            }
        }
        
        internal static string H_301 {
            get {
                return ResourceManager.GetString("H_301", resourceCulture);
            }
        }
        
        internal static string H_302 {
            get {
                return ResourceManager.GetString("H_302", resourceCulture);
            }
        }
        
        internal static string H_303 {
            get {
                return ResourceManager.GetString("H_303", resourceCulture);
            }
        }
        
        internal static string H_304 {
            get {
                return ResourceManager.GetString("H_304", resourceCulture);
            }
        }
        
        internal static string H_305 {
            get {
                return ResourceManager.GetString("H_305", resourceCulture);
            }
        }
        
        internal static string H_306 {
            get {
                return ResourceManager.GetString("H_306", resourceCulture);
            }
        }
        
        internal static string H_307 {
            get {
                return ResourceManager.GetString("H_307", resourceCulture);
            }
        }
        
        internal static string H_308 {
            get {
                return ResourceManager.GetString("H_308", resourceCulture);
            }
        }
        
        internal static string H_309 {
            get {
                return ResourceManager.GetString("H_309", resourceCulture);
            }
        }
        
        internal static string H_310 {
            get {
                return ResourceManager.GetString("H_310", resourceCulture);
            }
        }
        
        internal static string H_311 {
            get {
                return ResourceManager.GetString("H_311", resourceCulture);
            }
        }
        
        internal static string H_312 {
            get {
                return ResourceManager.GetString("H_312", resourceCulture);
            }
        }
        
        internal static string H_313 {
            get {
                return ResourceManager.GetString("H_313", resourceCulture);
            }
        }
        
        internal static string H_314 {
            get {
                return ResourceManager.GetString("H_314", resourceCulture);
            }
        }
        
        internal static string H_315 {
            get {
                return ResourceManager.GetString("H_315", resourceCulture);
            }
        }
        
        internal static string H_316 {
            get {
                return ResourceManager.GetString("H_316", resourceCulture);
            }
        }
        
        internal static string H_317 {
            get {
                return ResourceManager.GetString("H_317", resourceCulture);
            }
        }
        
        internal static string H_318 {
            get {
                return ResourceManager.GetString("H_318", resourceCulture);
            }
        }
        
        internal static string H_319 {
            get {
                return ResourceManager.GetString("H_319", resourceCulture);
            }
        }
        
        internal static string H_320 {
            get {
                return ResourceManager.GetString("H_320", resourceCulture);
            }
        }
        
        internal static string H_321 {
            get {
                return ResourceManager.GetString("H_321", resourceCulture);
            }
        }
        
        internal static string H_322 {
            get {
                return ResourceManager.GetString("H_322", resourceCulture);
            }
        }
        
        internal static string H_323 {
            get {
                return ResourceManager.GetString("H_323", resourceCulture);
            }
        }
        
        internal static string H_324 {
            get {
                return ResourceManager.GetString("H_324", resourceCulture);
            }
        }
        
        internal static string H_325 {
            get {
                return ResourceManager.GetString("H_325", resourceCulture);
            }
        }
        
        internal static string H_326 {
            get {
                return ResourceManager.GetString("H_326", resourceCulture);
            }
        }
        
        internal static string H_327 {
            get {
                return ResourceManager.GetString("H_327", resourceCulture);
            }
        }
        
        internal static string H_328 {
            get {
                return ResourceManager.GetString("H_328", resourceCulture);
            }
        }
        
        internal static string H_329 {
            get {
                return ResourceManager.GetString("H_329", resourceCulture);
            }
        }
        
        internal static string H_330 {
            get {
                return ResourceManager.GetString("H_330", resourceCulture);
            }
        }
        
        internal static string H_331 {
            get {
                return ResourceManager.GetString("H_331", resourceCulture);
            }
        }
        
        internal static string H_332 {
            get {
                return ResourceManager.GetString("H_332", resourceCulture);
            }
        }
        
        internal static string H_333 {
            get {
                return ResourceManager.GetString("H_333", resourceCulture);
            }
        }
        
        internal static string H_334 {
            get {
                return ResourceManager.GetString("H_334", resourceCulture);
            }
        }
        
        internal static string H_335 {
            get {
                return ResourceManager.GetString("H_335", resourceCulture);
            }
        }
        
        internal static string H_336 {
            get {
                return ResourceManager.GetString("H_336", resourceCulture);
            }
        }
        
        internal static string H_337 {
            get {
                return ResourceManager.GetString("H_337", resourceCulture);
            }
        }
        
        internal static string H_338 {
            get {
                return ResourceManager.GetString("H_338", resourceCulture);
            }
        }
        
        internal static string H_339 {
            get {
                return ResourceManager.GetString("H_339", resourceCulture);
            }
        }
        
        internal static string H_340 {
            get {
                return ResourceManager.GetString("H_340", resourceCulture);
            }
        }
        
        internal static string H_341 {
            get {
                return ResourceManager.GetString("H_341", resourceCulture);
            }
        }
        
        internal static string H_342 {
            get {
                return ResourceManager.GetString("H_342", resourceCulture);
            }
        }
        
        internal static string H_343 {
            get {
                return ResourceManager.GetString("H_343", resourceCulture);
            }
        }
        
        internal static string H_344 {
            get {
                return ResourceManager.GetString("H_344", resourceCulture);
            }
        }
        
        internal static string H_345 {
            get {
                return ResourceManager.GetString("H_345", resourceCulture);
            }
        }
        
        internal static string H_346 {
            get {
                return ResourceManager.GetString("H_346", resourceCulture);
            }
        }
        
        internal static string H_347 {
            get {
                return ResourceManager.GetString("H_347", resourceCulture);
            }
        }
        
        internal static string H_348 {
            get {
                return ResourceManager.GetString("H_348", resourceCulture);
            }
        }
        
        internal static string H_349 {
            get {
                return ResourceManager.GetString("H_349", resourceCulture);
            }
        }
        
        internal static string H_350 {
            get {
                return ResourceManager.GetString("H_350", resourceCulture);
            }
        }
        
        internal static string H_351 {
            get {
                return ResourceManager.GetString("H_351", resourceCulture);
            }
        }
        
        internal static string H_352 {
            get {
                return ResourceManager.GetString("H_352", resourceCulture);
            }
        }
        
        internal static string H_353 {
            get {
                return ResourceManager.GetString("H_353", resourceCulture);
            }
        }
        
        internal static string H_354 {
            get {
                return ResourceManager.GetString("H_354", resourceCulture);
            }
        }
        
        internal static string H_355 {
            get {
                return ResourceManager.GetString("H_355", resourceCulture);
            }
        }
        
        internal static string H_366 {
            get {
                return ResourceManager.GetString("H_366", resourceCulture);
            }
        }
        
        internal static string H_367 {
            get {
                return ResourceManager.GetString("H_367", resourceCulture);
            }
        }
        
        internal static string H_368 {
            get {
                return ResourceManager.GetString("H_368", resourceCulture);
            }
        }
        
        internal static string H_369 {
            get {
                return ResourceManager.GetString("H_369", resourceCulture);
            }
        }
        
        internal static string H_370 {
            get {
                return ResourceManager.GetString("H_370", resourceCulture);
            }
        }
        
        internal static string H_371 {
            get {
                return ResourceManager.GetString("H_371", resourceCulture);
            }
        }
        
        internal static string H_372 {
            get {
                return ResourceManager.GetString("H_372", resourceCulture);
            }
        }
        
        internal static string H_373 {
            get {
                return ResourceManager.GetString("H_373", resourceCulture);
            }
        }
        
        internal static string H_374 {
            get {
                return ResourceManager.GetString("H_374", resourceCulture);
            }
        }
        
        internal static string H_375 {
            get {
                return ResourceManager.GetString("H_375", resourceCulture);
            }
        }
        
        internal static string H_376 {
            get {
                return ResourceManager.GetString("H_376", resourceCulture);
            }
        }
        
        internal static string H_377 {
            get {
                return ResourceManager.GetString("H_377", resourceCulture);
            }
        }
        
        internal static string H_378 {
            get {
                return ResourceManager.GetString("H_378", resourceCulture);
            }
        }
        
        internal static string H_379 {
            get {
                return ResourceManager.GetString("H_379", resourceCulture);
            }
        }
        
        internal static string H_380 {
            get {
                return ResourceManager.GetString("H_380", resourceCulture);
            }
        }
        
        internal static string H_381 {
            get {
                return ResourceManager.GetString("H_381", resourceCulture);
            }
        }
        
        internal static string H_382 {
            get {
                return ResourceManager.GetString("H_382", resourceCulture);
            }
        }
        
        internal static string H_383 {
            get {
                return ResourceManager.GetString("H_383", resourceCulture);
            }
        }
        
        internal static string H_384 {
            get {
                return ResourceManager.GetString("H_384", resourceCulture);
            }
        }
        
        internal static string H_385 {
            get {
                return ResourceManager.GetString("H_385", resourceCulture);
            }
        }
        
        internal static string H_386 {
            get {
                return ResourceManager.GetString("H_386", resourceCulture);
            }
        }
        
        internal static string H_387 {
            get {
                return ResourceManager.GetString("H_387", resourceCulture);
            }
        }
        
        internal static string H_388 {
            get {
                return ResourceManager.GetString("H_388", resourceCulture);
            }
        }
        
        internal static string H_389 {
            get {
                return ResourceManager.GetString("H_389", resourceCulture);
            }
        }
        
        internal static string H_390 {
            get {
                return ResourceManager.GetString("H_390", resourceCulture);
            }
        }
        
        internal static string H_391 {
            get {
                return ResourceManager.GetString("H_391", resourceCulture);
            }
        }
        
        internal static string H_392 {
            get {
                return ResourceManager.GetString("H_392", resourceCulture);
            }
        }
        
        internal static string H_393 {
            get {
                return ResourceManager.GetString("H_393", resourceCulture);
            }
        }
        
        internal static string H_394 {
            get {
                return ResourceManager.GetString("H_394", resourceCulture);
            }
        }
        
        internal static string H_395 {
            get {
                return ResourceManager.GetString("H_395", resourceCulture);
            }
        }
        
        internal static string H_396 {
            get {
                return ResourceManager.GetString("H_396", resourceCulture);
            }
        }
        
        internal static string H_397 {
            get {
                return ResourceManager.GetString("H_397", resourceCulture);
            }
        }
        
        internal static string H_398 {
            get {
                return ResourceManager.GetString("H_398", resourceCulture);
            }
        }
        
        internal static string H_399 {
            get {
                return ResourceManager.GetString("H_399", resourceCulture);
            }
        }
        
        internal static string H_400 {
            get {
                return ResourceManager.GetString("H_400", resourceCulture);
            }
        }
        
        internal static string H_401 {
            get {
                return ResourceManager.GetString("H_401", resourceCulture);
            }
        }
        
        internal static string H_402 {
            get {
                return ResourceManager.GetString("H_402", resourceCulture);
            }
        }
        
        internal static string H_403 {
            get {
                return ResourceManager.GetString("H_403", resourceCulture);
            }
        }
        
        internal static string H_404 {
            get {
                return ResourceManager.GetString("H_404", resourceCulture);
            }
        }
        
        internal static string H_405 {
            get {
                return ResourceManager.GetString("H_405", resourceCulture);
            }
        }
        
        internal static string H_406 {
            get {
                return ResourceManager.GetString("H_406", resourceCulture);
            }
        }
        
        internal static string H_407 {
            get {
                return ResourceManager.GetString("H_407", resourceCulture);
            }
        }
        
        internal static string H_408 {
            get {
                return ResourceManager.GetString("H_408", resourceCulture);
            }
        }
        
        internal static string HP_014 {
            get {
                return ResourceManager.GetString("HP_014", resourceCulture);
            }
        }
        
        internal static string HP_015 {
            get {
                return ResourceManager.GetString("HP_015", resourceCulture);
            }
        }
        
        internal static string HP_016 {
            get {
                return ResourceManager.GetString("HP_016", resourceCulture);
            }
        }
        
        internal static string HP_017 {
            get {
                return ResourceManager.GetString("HP_017", resourceCulture);
            }
        }
        
        internal static string HP_018 {
            get {
                return ResourceManager.GetString("HP_018", resourceCulture);
            }
        }
        
        internal static string HP_019 {
            get {
                return ResourceManager.GetString("HP_019", resourceCulture);
            }
        }
        
        internal static string HP_020 {
            get {
                return ResourceManager.GetString("HP_020", resourceCulture);
            }
        }
        
        internal static string HP_021 {
            get {
                return ResourceManager.GetString("HP_021", resourceCulture);
            }
        }
        
        internal static string HP_022 {
            get {
                return ResourceManager.GetString("HP_022", resourceCulture);
            }
        }
        
        internal static string HP_023 {
            get {
                return ResourceManager.GetString("HP_023", resourceCulture);
            }
        }
        
        internal static string HP_024 {
            get {
                return ResourceManager.GetString("HP_024", resourceCulture);
            }
        }
        
        internal static string HP_025 {
            get {
                return ResourceManager.GetString("HP_025", resourceCulture);
            }
        }
        
        internal static string HP_026 {
            get {
                return ResourceManager.GetString("HP_026", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InstallHover {
            get {
                object obj = ResourceManager.GetObject("InstallHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap InstallNormal {
            get {
                object obj = ResourceManager.GetObject("InstallNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Left_Hover {
            get {
                object obj = ResourceManager.GetObject("Left_Hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Left_Normal {
            get {
                object obj = ResourceManager.GetObject("Left_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Level_H {
            get {
                object obj = ResourceManager.GetObject("Level_H", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Level_L {
            get {
                object obj = ResourceManager.GetObject("Level_L", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Level_M {
            get {
                object obj = ResourceManager.GetObject("Level_M", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lock {
            get {
                object obj = ResourceManager.GetObject("Lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LockSystem {
            get {
                object obj = ResourceManager.GetObject("LockSystem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Login_Hover {
            get {
                object obj = ResourceManager.GetObject("Login_Hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Login_Normal {
            get {
                object obj = ResourceManager.GetObject("Login_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Login_Press {
            get {
                object obj = ResourceManager.GetObject("Login_Press", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MAdvertisement {
            get {
                return ResourceManager.GetString("MAdvertisement", resourceCulture);
            }
        }
        
        internal static string MCopyright {
            get {
                return ResourceManager.GetString("MCopyright", resourceCulture);
            }
        }
        
        internal static string MDepartment {
            get {
                return ResourceManager.GetString("MDepartment", resourceCulture);
            }
        }
        
        internal static string MEnterpriseNotice {
            get {
                return ResourceManager.GetString("MEnterpriseNotice", resourceCulture);
            }
        }
        
        internal static string MLinks {
            get {
                return ResourceManager.GetString("MLinks", resourceCulture);
            }
        }
        
        internal static string MLinksSort {
            get {
                return ResourceManager.GetString("MLinksSort", resourceCulture);
            }
        }
        
        internal static string MNotice {
            get {
                return ResourceManager.GetString("MNotice", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ModifyRole {
            get {
                object obj = ResourceManager.GetObject("ModifyRole", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Next {
            get {
                object obj = ResourceManager.GetObject("Next", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OpenHover {
            get {
                object obj = ResourceManager.GetObject("OpenHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OpenNormal {
            get {
                object obj = ResourceManager.GetObject("OpenNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PageNormal {
            get {
                object obj = ResourceManager.GetObject("PageNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PageSelect {
            get {
                object obj = ResourceManager.GetObject("PageSelect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Previous {
            get {
                object obj = ResourceManager.GetObject("Previous", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PurchaseHover {
            get {
                object obj = ResourceManager.GetObject("PurchaseHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PurchaseNormal {
            get {
                object obj = ResourceManager.GetObject("PurchaseNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Right_Hover {
            get {
                object obj = ResourceManager.GetObject("Right_Hover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Right_Normal {
            get {
                object obj = ResourceManager.GetObject("Right_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Selected {
            get {
                object obj = ResourceManager.GetObject("Selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stars1 {
            get {
                object obj = ResourceManager.GetObject("Stars1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stars2 {
            get {
                object obj = ResourceManager.GetObject("Stars2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stars3 {
            get {
                object obj = ResourceManager.GetObject("Stars3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stars4 {
            get {
                object obj = ResourceManager.GetObject("Stars4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stars5 {
            get {
                object obj = ResourceManager.GetObject("Stars5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap UnLockSystem {
            get {
                object obj = ResourceManager.GetObject("UnLockSystem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string H_10240 {
            get {
                return ResourceManager.GetString("H_10240", resourceCulture);
            }
        }
        
        internal static string H_11722 {
            get {
                return ResourceManager.GetString("H_11722", resourceCulture);
            }
        }
        
        internal static string H_11836 {
            get {
                return ResourceManager.GetString("H_11836", resourceCulture);
            }
        }
        
        internal static string H_11856 {
            get {
                return ResourceManager.GetString("H_11856", resourceCulture);
            }
        }
        
        internal static string H_11868 {
            get {
                return ResourceManager.GetString("H_11868", resourceCulture);
            }
        }
        
        internal static string H_11972 {
            get {
                return ResourceManager.GetString("H_11972", resourceCulture);
            }
        }
        
        internal static string H_12036 {
            get {
                return ResourceManager.GetString("H_12036", resourceCulture);
            }
        }
        
        internal static string H_12066 {
            get {
                return ResourceManager.GetString("H_12066", resourceCulture);
            }
        }
        
        internal static string H_12132 {
            get {
                return ResourceManager.GetString("H_12132", resourceCulture);
            }
        }
        
        internal static string H_13626 {
            get {
                return ResourceManager.GetString("H_13626", resourceCulture);
            }
        }
        
        internal static string H_13638 {
            get {
                return ResourceManager.GetString("H_13638", resourceCulture);
            }
        }
        
        internal static string H_13662 {
            get {
                return ResourceManager.GetString("H_13662", resourceCulture);
            }
        }
        
        internal static string H_13682 {
            get {
                return ResourceManager.GetString("H_13682", resourceCulture);
            }
        }
        
        internal static string H_13694 {
            get {
                return ResourceManager.GetString("H_13694", resourceCulture);
            }
        }
        
        internal static string H_13730 {
            get {
                return ResourceManager.GetString("H_13730", resourceCulture);
            }
        }
        
        internal static string H_13750 {
            get {
                return ResourceManager.GetString("H_13750", resourceCulture);
            }
        }
        
        internal static string H_13762 {
            get {
                return ResourceManager.GetString("H_13762", resourceCulture);
            }
        }
        
        internal static string H_13806 {
            get {
                return ResourceManager.GetString("H_13806", resourceCulture);
            }
        }
        
        internal static string H_13826 {
            get {
                return ResourceManager.GetString("H_13826", resourceCulture);
            }
        }
        
        internal static string H_13838 {
            get {
                return ResourceManager.GetString("H_13838", resourceCulture);
            }
        }
        
        internal static string H_13870 {
            get {
                return ResourceManager.GetString("H_13870", resourceCulture);
            }
        }
        
        internal static string H_13900 {
            get {
                return ResourceManager.GetString("H_13900", resourceCulture);
            }
        }
        
        internal static string H_13912 {
            get {
                return ResourceManager.GetString("H_13912", resourceCulture);
            }
        }
        
        internal static string H_13938 {
            get {
                return ResourceManager.GetString("H_13938", resourceCulture);
            }
        }
        
        internal static string H_13952 {
            get {
                return ResourceManager.GetString("H_13952", resourceCulture);
            }
        }
        
        internal static string H_13968 {
            get {
                return ResourceManager.GetString("H_13968", resourceCulture);
            }
        }
        
        internal static string H_13998 {
            get {
                return ResourceManager.GetString("H_13998", resourceCulture);
            }
        }
        
        internal static string H_14014 {
            get {
                return ResourceManager.GetString("H_14014", resourceCulture);
            }
        }
        
        internal static string H_14044 {
            get {
                return ResourceManager.GetString("H_14044", resourceCulture);
            }
        }
        
        internal static string H_14066 {
            get {
                return ResourceManager.GetString("H_14066", resourceCulture);
            }
        }
        
        internal static string H_14082 {
            get {
                return ResourceManager.GetString("H_14082", resourceCulture);
            }
        }
        
        internal static string H_14098 {
            get {
                return ResourceManager.GetString("H_14098", resourceCulture);
            }
        }
        
        internal static string H_14120 {
            get {
                return ResourceManager.GetString("H_14120", resourceCulture);
            }
        }
        
        internal static string H_14142 {
            get {
                return ResourceManager.GetString("H_14142", resourceCulture);
            }
        }
        
        internal static string H_14168 {
            get {
                return ResourceManager.GetString("H_14168", resourceCulture);
            }
        }
        
        internal static string H_14180 {
            get {
                return ResourceManager.GetString("H_14180", resourceCulture);
            }
        }
        
        internal static string H_14206 {
            get {
                return ResourceManager.GetString("H_14206", resourceCulture);
            }
        }
        
        internal static string H_14218 {
            get {
                return ResourceManager.GetString("H_14218", resourceCulture);
            }
        }
        
        internal static string H_14244 {
            get {
                return ResourceManager.GetString("H_14244", resourceCulture);
            }
        }
        
        internal static string H_14274 {
            get {
                return ResourceManager.GetString("H_14274", resourceCulture);
            }
        }
        
        internal static string H_14312 {
            get {
                return ResourceManager.GetString("H_14312", resourceCulture);
            }
        }
        
        internal static string H_14344 {
            get {
                return ResourceManager.GetString("H_14344", resourceCulture);
            }
        }
        
        internal static string H_14360 {
            get {
                return ResourceManager.GetString("H_14360", resourceCulture);
            }
        }
        
        internal static string H_14384 {
            get {
                return ResourceManager.GetString("H_14384", resourceCulture);
            }
        }
        
        internal static string H_14404 {
            get {
                return ResourceManager.GetString("H_14404", resourceCulture);
            }
        }
        
        internal static string H_14416 {
            get {
                return ResourceManager.GetString("H_14416", resourceCulture);
            }
        }
        
        internal static string H_14428 {
            get {
                return ResourceManager.GetString("H_14428", resourceCulture);
            }
        }
        
        internal static string H_14468 {
            get {
                return ResourceManager.GetString("H_14468", resourceCulture);
            }
        }
        
        internal static string H_22196 {
            get {
                return ResourceManager.GetString("H_22196", resourceCulture);
            }
        }
        
        internal static string H_556 {
            get {
                return ResourceManager.GetString("H_556", resourceCulture);
            }
        }
        
        internal static string H_632 {
            get {
                return ResourceManager.GetString("H_632", resourceCulture);
            }
        }
        
        internal static string H_700 {
            get {
                return ResourceManager.GetString("H_700", resourceCulture);
            }
        }
        
        internal static string H_9122 {
            get {
                return ResourceManager.GetString("H_9122", resourceCulture);
            }
        }
        
        internal static string H_9164 {
            get {
                return ResourceManager.GetString("H_9164", resourceCulture);
            }
        }
        
        internal static string H_9742 {
            get {
                return ResourceManager.GetString("H_9742", resourceCulture);
            }
        }
        
        internal static string H_9904 {
            get {
                return ResourceManager.GetString("H_9904", resourceCulture);
            }
        }
        
        internal static string MonitoringDB {
            get {
                return ResourceManager.GetString("MonitoringDB", resourceCulture);
            }
        }
        
        internal static string Tip_CreateInit {
            get {
                return ResourceManager.GetString("Tip_CreateInit", resourceCulture);
            }
        }
        
        internal static string Tip_EmptyForm {
            get {
                return ResourceManager.GetString("Tip_EmptyForm", resourceCulture);
            }
        }
    }
}
