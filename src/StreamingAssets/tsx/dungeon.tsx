<?xml version="1.0" encoding="UTF-8"?>
<tileset name="dungeon" tilewidth="100" tileheight="70" tilecount="40" columns="10">
 <image source="dungeon_tiles.png" width="1000" height="280"/>
</tileset>
