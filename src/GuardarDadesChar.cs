using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
// ------------------------ Funcionamiento ------------------------------

// instanciar GuardarDadesChar /----/ Guardar() / Assignar Datos a atributosPersonaje y inicializar FeinesPersonatge 
// instanciar GuardarDadesChar /----/ Cargar(atributosPersonaje) / Assignar Datos a atributosPersonaje y inicializar FeinesPersonatge 
// ----------------------------------------------------------------------

public class GuardarDadesChar : MonoBehaviour
{

    string fileName = "AtributsPersonatge.med";
    
	string savedGamesPath;



    void SetSavePath()
	{
		// Saves go to the user's Documents folder under Mediepolys, not to Unity's
		// persistentDataPath, so the path varies by platform.
		savedGamesPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
		savedGamesPath = savedGamesPath.Replace(@"\", "/");
		savedGamesPath += "/Mediepolys/";
	}

	void CheckDirectory()
	{
		if (!Directory.Exists (savedGamesPath)) 
		{
			Directory.CreateDirectory (savedGamesPath);
		}
	}

    public void Guardar()
    {

        SetSavePath();
        BinaryFormatter bf = new BinaryFormatter();//Brinda mètodes per a serialitzar i deserialitzar el objectes des d'un stream amb format binari

        CheckDirectory();
        // File.Create truncates any earlier save; if Serialize throws, the stream is not closed
        // and the file is left partial.
        FileStream file = File.Create(savedGamesPath + fileName); //guardem el directori a la variable file 
        AtributsPersonatge atributPersonaje = new AtributsPersonatge();//Creem nova unica variable de la classe AtributsPersonatge
        // The shared static character data is copied into a fresh object so the serialised graph
        // is only AtributsPersonatge and what it holds.
        DadesCreacioPersonatge.guardaPersonatge.AssignarAtributsPersonatge(atributPersonaje);// assignem les dades que tenim de FeinesPersonatge a AtributsPersonatge
        bf.Serialize(file, atributPersonaje);// el serialitzem amb el binaryFormatter per a poder crear el fitxer amb format binari
        file.Close();
    }

    public void Carregar(AtributsPersonatge MediepolysJugador)
    {
        SetSavePath();
        if (File.Exists(savedGamesPath + fileName))
        {
            BinaryFormatter bf = new BinaryFormatter();//Brinda mètodes per a serialitzar i deserialitzar el objectes des d'un stream amb format binari
            // Without this binder, BinaryFormatter would construct any type named in the file; the
            // binder restricts it to game types and simple system types.
            bf.Binder = new AtributsPersonatgeBinder();// nomes acceptem els tipus del joc i tipus basics
            using FileStream file = File.Open(savedGamesPath + fileName, FileMode.Open); // obrim el fitxer same que guardem
            // The loaded data is copied into the caller's object, not returned; a corrupt file or
            // refused type throws, and the stream is closed all the same.
            MediepolysJugador.CopiarAtributsPersonatge((AtributsPersonatge)bf.Deserialize(file));//desserialitzem el que hi ha guardat al fitxer i el passem a CarregarAtributs.
            file.Close();
        }
    }

    sealed class AtributsPersonatgeBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for unknown names, which is refused the same way as a
            // disallowed type.
            Type tipus = Type.GetType(typeName + ", " + assemblyName);
            if (tipus == null || !TipusPermes(tipus))
            {
                throw new SerializationException("Tipus no permes: " + typeName);
            }
            return tipus;
        }

        /// <summary>
        /// Arrays and generics are checked down to their element and argument types, so
        /// List&lt;string&gt; passes but a generic holding an outside type fails.
        /// </summary>
        static bool TipusPermes(Type tipus)
        {
            if (tipus.IsArray)
            {
                return TipusPermes(tipus.GetElementType());
            }
            if (tipus.IsGenericType)
            {
                foreach (Type argument in tipus.GetGenericArguments())
                {
                    if (!TipusPermes(argument)) return false;
                }
                Type definicio = tipus.GetGenericTypeDefinition();
                return definicio.Assembly == typeof(AtributsPersonatge).Assembly || definicio.Namespace == "System.Collections.Generic";
            }
            return tipus.Assembly == typeof(AtributsPersonatge).Assembly || tipus.IsPrimitive || tipus.IsEnum
                || tipus == typeof(string) || tipus == typeof(decimal) || tipus == typeof(DateTime);
        }
    }
}
