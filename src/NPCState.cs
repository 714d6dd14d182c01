// What a person currently is: untouched, or turned into player 1's or player 2's animal
public enum NPCState
{
    Person,
    Puppy,
    Kitten
}
