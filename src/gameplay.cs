//The skin chosen in the menu, which is not part of this project. 0 is the first skin.
public static class gameplay {

    public static int count;
}
