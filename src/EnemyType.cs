/*
 * Plain data classes for enemies that sit outside the Unity component system. EnemyType carries
 * name, health, damage and favourite spell, with constructors for partial sets of these. Goblin
 * derives from it through the health-and-damage constructor and sets the inherited name and
 * favourite spell. Attack is virtual, so calling it through an EnemyType reference runs Goblin's
 * version for a Goblin.
 */
using UnityEngine;

public class Goblin : EnemyType
{
    public Goblin(string name, int health, int damage, string favMagic) : base(health, damage)
    {
        Name = name;
        FavMagic = favMagic;
    }

    public override void Attack()
    {
        // Goblin'in kendi saldırı davranışı
        Debug.Log("A özel saldırı gerçekleştiriyor!");
    }
}

public class EnemyType
{
    public string Name { get; set; }
    public int Health { get; set; }
    public int Damage { get; set; }
    public string FavMagic { get; set; }


    public EnemyType()
    {
    }

    public EnemyType(string name, int health, int damage, string favMagic)
    {
        Name = name;
        Health = health;
        Damage = damage;
        FavMagic = favMagic;
    }

    public EnemyType(string name, int health, int damage)
    {
        Name = name;
        Health = health;
        Damage = damage;
    }

    public EnemyType(int health, int damage)
    {
        Health = health;
        Damage = damage;
    }
    public virtual void Attack() //virtual ile oluşturulan methodun default işlemlerini override yapabiliriz.
    {
        Debug.Log("Düşman saldırıyor!");
    }
}
