/*
 * Keeps a 30-by-30 occupancy map, indexed [x, y], where 0 marks a free cell and any other value is
 * the id of whatever covers it. Two methods stamp or move rectangles of ids. The check methods
 * read the map and report by SendMessage rather than by return value: ControllGrids and
 * ControllNearstGrids report to this object, while ControllFirstGrids and _FinalAreaControll
 * report to _creator. ControllFirstGrids falls back to _FinalAreaControll when its ring search
 * fails, and the two neighbourhood searches test each candidate square with _AvalableAreaControll.
 */
using UnityEngine;

[System.Serializable]
public class _GridControll : MonoBehaviour {
	/// <summary>
	/// Cells run 0..29 on each axis. Methods that do no bounds check of their own expect their
	/// rectangles to lie inside that range.
	/// </summary>
	private int[,] _grids = new int[30, 30];
	public Transform _creator;
	
	/// <summary>
	/// _xy is {x, y, width, height, value}. Cells that fall off the grid are skipped, so a
	/// rectangle hanging over an edge is stamped only where it overlaps the grid.
	/// </summary>
	public virtual void SetObjectGrids(int[] _xy) {
			for (int m = 0; m < _xy[2]; m++) {
				for (int j = 0; j < _xy[3]; j++)
					if (
						(_xy[0] + m) >= 0 && (_xy[0] + m) < 30 && (_xy[1] + j) > -1 && (_xy[1] + j) < 30
					)   _grids[_xy[0] + m, _xy[1] + j] = _xy [4];
			}
	}
	/// <summary>
	/// _xy is {oldX, oldY, newX, newY, width, height, value}. The old rectangle is zeroed before
	/// the new one is written, so when the two overlap the shared cells end up holding the value
	/// rather than 0. Indices are not clipped here.
	/// </summary>
	public virtual void SetNewGrids(int[] _xy) {
			int m = 0;
			int j = 0;
			m = 0;
			for (; m < _xy[4]; m++) {
				j = 0;
				for (; j < _xy[5]; j++)
					_grids[_xy[0] + m, _xy[1] + j] = 0;
			}
			m = 0;
			for (; m < _xy[4]; m++) {
				j = 0;
				for (; j < _xy[5]; j++)
					_grids[_xy[2] + m, _xy[3] + j] = _xy[6];
			}
	}
	/// <summary>
	/// _xy is {x, y, width, height, ownId}. Sends 1 if any cell holds something other than 0 or
	/// ownId, else -1, so a shape that overlaps only itself counts as clear. The break leaves only
	/// the inner loop, but once the flag is 1 it stays 1.
	/// </summary>
	public virtual void ControllGrids(int[] _xy) {
			int _controllSent = -1;
			for(int m = 0; m < _xy[2]; m++) {
					for(int j = 0; j < _xy[3]; j ++)
							if(_grids[_xy[0] + m, _xy[1] + j] != 0 
							&& _grids[_xy[0] + m, _xy[1] + j] != _xy[4]) {
									_controllSent = 1;
									break;
							}
					}
			this.SendMessage("_SendCurrentObject", _controllSent);
	}
	/// <summary>
	/// _xy is {size, x, y}. Scans rings of radius 0..14 around (x, y), trying the top, left, bottom
	/// and right edges in that order; the first free cell whose size-square fits wins. Squares are
	/// anchored to grow away from the centre. For example, size 2 at ring 0 on the top edge gives
	/// origin (x, y-1), covering rows y-1..y.
	/// </summary>
	public virtual void ControllFirstGrids(int[] _xy) {
			int _controll = -1;
			int _endController = -1;
			int[] _newpoisiton = new int[2];
			int gridX = _xy[1]; int gridY = _xy[2]; int layer = 0; int layery = 0; int j = 0;
			while(_endController < 1) {		
					while(_controll <= 0) {
							for(j = -layer; j < layer + 1; j ++) {
									if(_controll <= 0 && (gridY - layery >= 0) && (gridX + j >= 0) && (gridX + j < 30) ) 
										{ if(_grids[(gridX + j), (gridY - layery)] == 0) {
												if(_AvalableAreaControll(_xy[0], gridX + j, (gridY - layery - (_xy[0] - 1)))) {
													print(" Controll = 1 - 1 "); _controll = 1; 
													_newpoisiton[0] = gridX + j;
													_newpoisiton[1] = gridY - layery - (_xy[0] - 1); 
													break;
												}
											}
										}
							}
							for(j = -layery; j < layery + 1; j ++) {
									if(_controll <= 0 && (gridX - layer >= 0 ) && (gridY + j >= 0) && (gridY + j < 30))
											{ if(_grids[(gridX - layer), (gridY + j)] == 0) {
												if(_AvalableAreaControll(_xy[0], (gridX - layer - (_xy[0] - 1)), gridY + j)) {
													_controll = 2; 
													_newpoisiton[0] = (gridX - layer - (_xy[0] - 1));
													_newpoisiton[1] = gridY + j; 
													break;
												}
											}
										}
							}
							for(j = -layer; j < layer + 1; j ++) {
									if(_controll <= 0 && (gridY + layery < 30 ) && (gridX + j >= 0) && (gridX + j < 30))
										{ if(_grids[(gridX + j), (gridY + layery)]== 0) {
											if(_AvalableAreaControll(_xy[0], gridX + j, ( gridY + layery))) {
												_controll = 3; 
												_newpoisiton[0] = gridX + j;
												_newpoisiton[1] = gridY + layery; 
												break;
											}
										}
									}
							}
							for(j = -layery; j < layery + 1; j ++) {
									if(_controll <= 0 && (gridX + layer < 30) && (gridY + j >= 0) && (gridY + j < 30))
										{ if(_grids[(gridX + layer), (gridY + j)] == 0) {
												if(_AvalableAreaControll(_xy[0], gridX + layer, gridY + j)) {
													_controll = 4; 
													_newpoisiton[0] = gridX + layer;
													_newpoisiton[1] = gridY + j;
													break;
												}
											}
									}
							}
							
							// layer and layery rise together. Once either passes 14, code 5 ends
							// the inner loop as a failure.
							if(layer < 15 && _controll <= 0 )  layer ++;
							if(layery < 15 && _controll <= 0 ) layery ++;
							if(layer > 14 || layery > 14)  _controll = 5;
					}
					// Codes 1..4 name the edge that succeeded; any other value means no ring held
					// a spot.
					if(_controll > 0 && _controll < 5) {	
						_endController = 1;
						break;
					}
					if(_controll == 5 || _controll < 1) {
						_endController = 9;
						break;
					}
					if(layer < 16) layer ++;
					if(layery < 16) layery ++;
					if(layer > 12 || layery > 12) {
						_endController = 9;
						break;
					}
					_controll = -1;
				}
			if(_endController == 1){
					_creator.SendMessage("_ObjectCreatable", _newpoisiton);
			}
			else {
				// Ring search failed, so this falls back to a full-grid scan, which reports to
				// _creator itself.
				_FinalAreaControll(_xy[0]);
			}
	}
	/// <summary>
	/// Row-major scan from (0,0) for the first fully free _xy-by-_xy square, up to one flush with
	/// the last row or column.
	/// </summary>
	public virtual void _FinalAreaControll(int _xy) {
			int x = 0;
			int i = 0;
			int[] _newpoisiton = new int[2];
			// The upper bound 30 - size keeps the square on the grid. For size 3, origins run
			// 0..27; a size above 30 runs no iterations and goes straight to _ObjectNotCreatable.
			for(x = 0; x <= (30 - (_xy)); x++) {
					for(i = 0; i <= (30 - (_xy)); i++) {
							if(_grids[i, x] == 0) {
								bool _boolAvalible = true;
									for(int m = i; m < (i + _xy); m ++) 
										{ for(int j = x; j < (x + _xy); j ++)
											if(_grids[m, j] != 0) {
												_boolAvalible = false;
												break;
											}
										}
									if(_boolAvalible) {
										_newpoisiton[0] = i;
										_newpoisiton[1] = x;
										_creator.SendMessage("_ObjectCreatable", _newpoisiton);
										return;
									}	
							}
					}
			}
			_creator.SendMessage("_ObjectNotCreatable");
	}
	/// <summary>
	/// True only when every cell of the size-by-size square starting at (gxh, gyv) is on the grid
	/// and is 0; any off-grid cell counts as blocked. A size of 0 or less returns true.
	/// </summary>
	public virtual bool _AvalableAreaControll(int _xy, int gxh, int gyv) {
		bool _boolAvalible = true;
			for(int m = 0; m < _xy; m++) {
					for(int n = 0; n < _xy; n++) {
							if(	((gxh + m) < 30) && ((gyv + n) < 30) 
								&& ((gxh + m) >= 0) && ((gyv + n) >= 0)
							){
								if(_grids[gxh + m, gyv + n] != 0) {
									_boolAvalible = false;
									break;
								}
							}
							else  {
								_boolAvalible = false;
								break;
							}				
					}
					if(!_boolAvalible)	
					{
						break;
					}
			}
			return _boolAvalible;
	}
	/// <summary>
	/// _xy is {size, x, y}. Tries only the four cells straight above, left, below and right at
	/// distances 1..4; a cell off the grid is skipped.
	/// </summary>
	public virtual void ControllNearstGrids(int[] _xy) {
			int _controll = -1;
			int _endController = -1;
			int[] _newpoisiton = new int[2];
			// Unlike ControllFirstGrids, the found neighbour is itself the square's origin, so the
			// square extends toward higher x and y from it.
			int gridX = _xy[1]; int gridY = _xy[2]; int layer = 1; int layery = 1;
			while(_endController < 1) {		
					while(_controll <= 0) {
							// In each && chain the bounds test comes before the array read, so
							// short-circuiting keeps an off-grid neighbour from being indexed.
							if(_controll <= 0 && (gridY - layery >= 0) && (_grids[(gridX), (gridY - layery)] == 0) && 
								_AvalableAreaControll(_xy[0], gridX, (gridY - layery))
							) 		{
										_controll = 1; 
										_newpoisiton[0] = gridX;
										_newpoisiton[1] = gridY - layery; 
										break;
							}
							if(gridX - layer >= 0) print("i - m = " + (gridX - layer) + "   j = "+ (gridY) + "   _grids[i - m, j ] = " + _grids[(gridX - layer), (gridY)]);
							if(_controll <= 0 && (gridX - layer >= 0) && (_grids[(gridX - layer), (gridY)] == 0) &&
								_AvalableAreaControll(_xy[0], (gridX - layer), gridY)
							)		{
										_controll = 2; 
										_newpoisiton[0] = gridX - layer;
										_newpoisiton[1] = gridY;
										break;
							}
							if(_controll <= 0 && (gridY + layery < 30) && (_grids[(gridX), (gridY + layery)]== 0) &&
								_AvalableAreaControll(_xy[0], gridX, ( gridY + layery))
							)	{
										_controll = 3; 
										_newpoisiton[0] = gridX;
										_newpoisiton[1] = gridY + layery; 
										break;
							}
							if(_controll <= 0 && (gridX + layer < 30) && (_grids[(gridX + layer), (gridY)] == 0) && 
								_AvalableAreaControll(_xy[0], gridX + layer, gridY)
							)		{
										_controll = 4; 
										_newpoisiton[0] = gridX + layer;
										_newpoisiton[1] = gridY;
										break;
							}
						
							if(layer < 5 && _controll <= 0 ) layer ++;
							if(layery < 5 && _controll <= 0 ) layery ++;
							if(layer > 4 || layery > 4) _controll = 5;
					}
					if(_controll > 0 && _controll < 5) {	
						_endController = 1;
						break;
					}
					if(_controll == 5 || _controll < 1) {
						_endController = 9;
						break;
					}
					if(layer < 5) layer ++;
					if(layery < 5) layery ++;
					if(layer > 4 || layery > 4) {
						_endController = 9;
						break;
					}
					_controll = -1;
				}
			// On failure only element 0 is set, to -1 as the not-found marker; element 1 stays 0.
			if(_endController != 1)	_newpoisiton[0] = -1;
			this.SendMessage("SendAvaliablePosition", _newpoisiton);
	}
}
