/// <summary>
/// Lazily creates one shared T through its parameterless constructor on first read.
/// </summary>
public class CSingleton<T> where T : new() {
 private static T instance = default(T);

 private CSingleton(){

 }

 public static T Instance
 {
  get
  {
   if(instance == null)
   {
    instance = default(T) == null ? new T() : default(T);
   }
   return instance;
  }
 }
}
