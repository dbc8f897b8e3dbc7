/*
 * A second enemy hierarchy in which each subclass of the abstract Dusman fixes a type label and a
 * favourite spell string. Each subclass must override HasarHesapla, which takes a single
 * character. The favourite strings match keys in ReadMagic's damage table, and two types share "ez
 * geç".
 */
using UnityEngine;

internal abstract class Dusman
{
    public abstract void HasarHesapla(char buyuTipi);
}

internal class EnemyTypeGoblin : Dusman
{
    public string enemyType = "Sevimli";
    public string favMagic = "beni sev";

    public override void HasarHesapla(char buyuTipi)
    {
    }
}

internal class EnemyTypeTalim : Dusman
{
    public string enemyType = "Talim";
    public string favMagic = "ez geç";

    public override void HasarHesapla(char buyuTipi)
    {
    }
}

internal class EnemyTypeUykucu : Dusman
{
    public string enemyType = "Uykucu";
    public string favMagic = "kes biç";

    public override void HasarHesapla(char buyuTipi)
    {
    }
}

internal class EnemyTypeKibirli : Dusman
{
    public string enemyType = "Kibirli";
    public string favMagic = "ez geç";

    public override void HasarHesapla(char buyuTipi)
    {
    }
}

internal class EnemyTypeKral : Dusman
{
    public string enemyType = "Kral";
    public string favMagic = "hile";

    public override void HasarHesapla(char buyuTipi)
    {
    }
}
